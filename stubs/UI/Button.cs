// Engine stand-in (not Unity): Button, whose onClick the host fires through InternalClick.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent {
		}

		// Runtime listeners only: not a serialized field, so Instantiate gives the copy its own empty event.
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		protected Button() {
		}

		public ButtonClickedEvent onClick {
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		// Called by the host for a click on this button: fires onClick when active and interactable.
		// (Button does not implement IPointerClickHandler here, so a click is not delivered twice.)
		internal void InternalClick() {
			if (!IsActive() || !IsInteractable()) {
				return;
			}
			m_OnClick.Invoke();
		}
	}
}
