// Engine stand-in (not Unity): Toggle, an on/off Selectable whose isOn fires onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> {
		}

		[SerializeField] bool m_IsOn;

		// Runtime listeners only: not a serialized field, so Instantiate gives the copy its own empty event.
		[SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

		protected Toggle() {
		}

		public ToggleEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public bool isOn {
			get { return m_IsOn; }
			set { Set(value); }
		}

		// Called by the host for a click on this toggle: flips isOn when active and interactable.
		internal void InternalClick() {
			if (!IsActive() || !IsInteractable()) {
				return;
			}
			isOn = !isOn;
		}

		void Set(bool value) {
			if (m_IsOn == value) {
				return;
			}
			m_IsOn = value;
			m_OnValueChanged.Invoke(m_IsOn);
		}
	}
}
