// Engine stand-in (not Unity): Slider, a value kept within minValue..maxValue that reports its changes.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> {
		}

		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] protected float m_Value;

		// Runtime listeners only: not a serialized field, so Instantiate gives the copy its own empty event.
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		protected Slider() {
		}

		public float maxValue {
			get { return m_MaxValue; }
			set {
				if (m_MaxValue == value) {
					return;
				}
				m_MaxValue = value;
				Set(m_Value, true);
			}
		}

		// Clamped to minValue..maxValue; a change is reported through onValueChanged.
		public virtual float value {
			get { return m_Value; }
			set { Set(value, true); }
		}

		float ClampValue(float input) {
			if (input < m_MinValue) {
				return m_MinValue;
			}
			if (input > m_MaxValue) {
				return m_MaxValue;
			}
			return input;
		}

		protected virtual void Set(float input, bool sendCallback) {
			float newValue = ClampValue(input);
			if (m_Value == newValue) {
				return;
			}
			m_Value = newValue;
			if (sendCallback) {
				m_OnValueChanged.Invoke(newValue);
			}
		}
	}
}
