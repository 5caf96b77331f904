// Engine stand-in (not Unity): MonoBehaviour with coroutines and Invoke, run by the stand-in's frame loop.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;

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

		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Engine.CallMethod(this, methodName, value, true) as IEnumerator;
			if (routine == null || !gameObject.activeInHierarchy) {
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.StopCoroutines(this, c => c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine) {
			Engine.StopCoroutines(this, c => c == routine);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, c => true);
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Engine.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName) {
			return Engine.IsInvoking(this, methodName);
		}

		public static void print(object message) {
			Debug.Log(message);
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

	public sealed class WaitForFixedUpdate : YieldInstruction {
	}

	public class AsyncOperation : YieldInstruction {
		internal bool m_Done;

		public bool isDone {
			get { return m_Done; }
		}

		public float progress {
			get { return m_Done ? 1f : 0.9f; }
		}

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }
	}
}
