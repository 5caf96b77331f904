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
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag) {
			return m_GameObject.CompareTag(tag);
		}

		public T GetComponent<T>() {
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return m_GameObject.GetComponent(type);
		}

		public Component GetComponent(string type) {
			return m_GameObject.GetComponent(type);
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

		public Component GetComponentInChildren(Type type) {
			return m_GameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>() {
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>() {
			return m_GameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>() {
			return m_GameObject.GetComponentsInParent<T>();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive) {
			return m_GameObject.GetComponentsInParent<T>(includeInactive);
		}

		public void SendMessage(string methodName) {
			m_GameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			m_GameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			m_GameObject.SendMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			m_GameObject.BroadcastMessage(methodName, value, options);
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
