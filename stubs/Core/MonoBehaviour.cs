// Engine stand-in (not Unity): MonoBehaviour with coroutines and Invoke, run by the stand-in's frame loop.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) {
				return null;
			}
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		/// <summary>
		/// An inactive object gives null here with no log, unlike the IEnumerator overload; Unity
		/// logs its inactive-object error for both overloads.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Engine.CallMethod(this, methodName, value, true) as IEnumerator;
			if (routine == null || !gameObject.activeInHierarchy) {
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, c => true);
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal int lastStep;
		internal bool done;

		internal Coroutine() {
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public class AsyncOperation : YieldInstruction {
		internal bool m_Done;

		public bool isDone {
			get { return m_Done; }
		}
	}
}
