// Engine stand-in (not Unity): UnityEventBase, the runtime listener list shared by every UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public abstract class UnityEventBase {
		// Runtime listeners: never copied by Instantiate.
		[NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();
		// Inspector-wired calls (target and method name): serialized, so Instantiate copies them, pointed at the copy.
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		[Serializable]
		internal class PersistentCall {
			public Object target;
			public string methodName;
			public object argument;
		}

		internal void AddPersistentCall(Object target, string methodName, object argument) {
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
		}

		// Runs the inspector-wired calls; a method with one parameter gets the call's own argument if it has one (set in
		// the inspector), else the event's argument.
		internal void InvokePersistent(object[] args) {
			foreach (PersistentCall call in m_PersistentCalls.ToArray()) {
				if (!call.target) {
					continue;
				}
				object[] given = call.argument != null ? new[] { call.argument } : args;
				System.Reflection.MethodInfo method = null;
				foreach (System.Reflection.MethodInfo m in call.target.GetType().GetMethods()) {
					if (m.Name == call.methodName && m.GetParameters().Length <= given.Length && (method == null || m.GetParameters().Length > method.GetParameters().Length)) {
						method = m;
					}
				}
				if (method == null) {
					Debug.LogError("No method " + call.methodName + " on " + call.target.GetType().Name);
					continue;
				}
				method.Invoke(call.target, method.GetParameters().Length == 0 ? null : given);
			}
		}

		protected UnityEventBase() {
		}

		internal void AddCall(Delegate call) {
			if (call != null) {
				m_Calls.Add(call);
			}
		}

		// A copy, so that a listener may add or remove listeners while the event runs.
		internal Delegate[] Calls() {
			return m_Calls.ToArray();
		}

		// Removes the runtime listeners; inspector-wired calls stay, as in Unity.
		public void RemoveAllListeners() {
			m_Calls.Clear();
		}

		public override string ToString() {
			return base.ToString() + " " + GetType().FullName;
		}
	}
}
