// Engine stand-in (not Unity): UnityEvent<T0>, an event with one argument (Toggle, Slider and ScrollRect events derive from it).
using System;

namespace UnityEngine.Events {
	public abstract class UnityEvent<T0> : UnityEventBase {
		public UnityEvent() {
		}

		public void AddListener(UnityAction<T0> call) {
			AddCall(call);
		}

		public void Invoke(T0 arg0) {
			InvokePersistent(new object[] { arg0 });
			foreach (Delegate call in Calls()) {
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
