// Engine stand-in (not Unity): ToggleGroup, which keeps at most one of its enabled toggles on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ToggleGroup : UIBehaviour {
		[SerializeField] bool m_AllowSwitchOff;

		// The enabled toggles whose group is this one (filled by the toggles themselves; not serialized).
		readonly List<Toggle> m_Toggles = new List<Toggle>();

		protected ToggleGroup() {
		}

		public bool allowSwitchOff {
			get { return m_AllowSwitchOff; }
			set { m_AllowSwitchOff = value; }
		}

		internal void RegisterToggle(Toggle toggle) {
			if (!m_Toggles.Contains(toggle)) {
				m_Toggles.Add(toggle);
			}
		}

		internal void UnregisterToggle(Toggle toggle) {
			m_Toggles.Remove(toggle);
		}

		// Turns every other toggle of the group off (each reports the change).
		public void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle t in m_Toggles.ToArray()) {
				if (t == toggle || t == null) {
					continue;
				}
				t.SetFromGroup(false);
			}
		}

		public bool AnyTogglesOn() {
			foreach (Toggle t in m_Toggles) {
				if (t != null && t.isOn) {
					return true;
				}
			}
			return false;
		}
	}
}
