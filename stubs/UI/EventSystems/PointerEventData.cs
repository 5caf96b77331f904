// Engine stand-in (not Unity): PointerEventData, a touch or mouse event as the host fills it in.
namespace UnityEngine.EventSystems {
	public class PointerEventData : BaseEventData {
		public enum InputButton {
			Left = 0
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
			pointerId = -1;
			button = InputButton.Left;
		}

		// -1 for the left mouse button, else the touch's fingerId.
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public InputButton button { get; set; }
		public bool dragging { get; set; }

		public override string ToString() {
			return "<b>Position</b>: " + position + "\n<b>delta</b>: " + delta + "\n<b>pointerId</b>: " + pointerId
				+ "\n<b>button</b>: " + button + "\n<b>dragging</b>: " + dragging;
		}
	}
}
