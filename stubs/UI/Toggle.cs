// Engine stand-in (not Unity): Toggle, an on/off Selectable whose isOn fires onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> {
		}

		[SerializeField] ToggleGroup m_Group;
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
			set { Set(value, true); }
		}

		// Called by the host for a click on this toggle: flips isOn when active and interactable.
		internal void InternalClick() {
			if (!IsActive() || !IsInteractable()) {
				return;
			}
			isOn = !isOn;
		}

		internal void SetFromGroup(bool value) {
			Set(value, true);
		}

		void Set(bool value, bool sendCallback) {
			if (m_IsOn == value) {
				return;
			}
			m_IsOn = value;
			if (m_Group != null && m_Group.IsActive() && IsActive()) {
				// In a group that may not be all off, the last toggle on stays on (and still reports it).
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)) {
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			if (sendCallback) {
				m_OnValueChanged.Invoke(m_IsOn);
			}
		}

		// The group only counts enabled toggles, as in Unity.
		void OnEnable() {
			if (m_Group != null) {
				m_Group.RegisterToggle(this);
			}
		}

		void OnDisable() {
			if (m_Group != null) {
				m_Group.UnregisterToggle(this);
			}
		}
	}
}
