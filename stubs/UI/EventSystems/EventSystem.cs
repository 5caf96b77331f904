// Engine stand-in (not Unity): EventSystem, which only answers whether the pointer is over UI (the host says so).
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	public class EventSystem : UIBehaviour {
		// Enabled event systems, the current one first (as in Unity, current is the first one enabled).
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		// Set by the host: whether the pointer is over a UI object this frame. Nothing is ray-cast here.
		internal static bool pointerOverUI;

		protected EventSystem() {
		}

		public static EventSystem current {
			get {
				s_Systems.RemoveAll(s => s == null);
				return s_Systems.Count > 0 ? s_Systems[0] : null;
			}
			set {
				s_Systems.Remove(value);
				if (value != null) {
					s_Systems.Insert(0, value);
				}
			}
		}

		public bool IsPointerOverGameObject(int pointerId) {
			return pointerOverUI;
		}

		// Forgets every event system and clears the flag (for a world reset).
		internal static void ResetAll() {
			s_Systems.Clear();
			pointerOverUI = false;
		}

		void OnEnable() {
			if (!s_Systems.Contains(this)) {
				s_Systems.Add(this);
			}
		}

		void OnDisable() {
			s_Systems.Remove(this);
		}
	}
}
