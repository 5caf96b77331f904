// Engine stand-in (not Unity): UnityEventBase, the runtime listener list shared by every UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public abstract class UnityEventBase {
		// Runtime listeners only (no persistent, inspector-wired calls): never copied by Instantiate.
		[NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

		protected UnityEventBase() {
		}

		internal void AddCall(Delegate call) {
			if (call != null) {
				m_Calls.Add(call);
			}
		}

		internal void RemoveCall(Delegate call) {
			if (call == null) {
				return;
			}
			// Removes every registration of the same target and method, as Unity does.
			for (int i = m_Calls.Count - 1; i >= 0; i--) {
				if (m_Calls[i].Equals(call)) {
					m_Calls.RemoveAt(i);
				}
			}
		}

		// A copy, so that a listener may add or remove listeners while the event runs.
		internal Delegate[] Calls() {
			return m_Calls.ToArray();
		}

		internal int listenerCount {
			get { return m_Calls.Count; }
		}

		public void RemoveAllListeners() {
			m_Calls.Clear();
		}

		public override string ToString() {
			return base.ToString() + " " + GetType().FullName;
		}
	}
}
