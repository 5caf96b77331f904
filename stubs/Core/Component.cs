// Engine stand-in (not Unity): Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_EnabledCalled;

		public GameObject gameObject {
			get { return m_GameObject; }
		}

		public Transform transform {
			get { return m_GameObject.m_Transform; }
		}

		public override string name {
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag {
			get { return m_GameObject.tag; }
			// Any string is stored as the tag in this stub, while Unity throws when the tag is not
			// defined in the project.
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>() {
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>() {
			return m_GameObject.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component {
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) {
					return;
				}
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled {
			get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed; }
		}
	}
}
