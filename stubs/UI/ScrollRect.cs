// Engine stand-in (not Unity): ScrollRect as plain data (content, axes, scroll position, velocity); a drag moves its content
// along its axes, nothing scrolls by itself.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IDragHandler {
		public class ScrollRectEvent : UnityEvent<Vector2> {
		}

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		// The scroll position, kept as set (0..1 per axis; starts at the top left).
		[SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		Vector2 m_Velocity;

		// Runtime listeners only: not a serialized field, so Instantiate gives the copy its own empty event.
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		protected ScrollRect() {
		}

		public RectTransform content {
			get { return m_Content; }
			set { m_Content = value; }
		}

		public bool horizontal {
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical {
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public Vector2 velocity {
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public ScrollRectEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public Vector2 normalizedPosition {
			get { return m_NormalizedPosition; }
			set { SetNormalizedPosition(value); }
		}

		public float horizontalNormalizedPosition {
			get { return m_NormalizedPosition.x; }
			set { SetNormalizedPosition(new Vector2(value, m_NormalizedPosition.y)); }
		}

		public float verticalNormalizedPosition {
			get { return m_NormalizedPosition.y; }
			set { SetNormalizedPosition(new Vector2(m_NormalizedPosition.x, value)); }
		}

		public virtual void OnDrag(PointerEventData eventData) {
			if (m_Content != null) {
				Vector2 delta = eventData.delta;
				m_Content.anchoredPosition += new Vector2(m_Horizontal ? delta.x : 0f, m_Vertical ? delta.y : 0f);
			}
		}

		// A change of position is reported through onValueChanged, as a scroll would be.
		void SetNormalizedPosition(Vector2 value) {
			if (value.x == m_NormalizedPosition.x && value.y == m_NormalizedPosition.y) {
				return;
			}
			m_NormalizedPosition = value;
			m_OnValueChanged.Invoke(value);
		}
	}
}
