// Engine stand-in (not Unity): UnityEvent, an event without arguments whose listeners run in the order added.
using System;

namespace UnityEngine.Events {
	public class UnityEvent : UnityEventBase {
		public UnityEvent() {
		}

		public void AddListener(UnityAction call) {
			AddCall(call);
		}

		public void Invoke() {
			InvokePersistent(new object[0]);
			foreach (Delegate call in Calls()) {
				((UnityAction)call)();
			}
		}
	}
}
