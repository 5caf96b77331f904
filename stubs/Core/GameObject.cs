// Engine stand-in (not Unity): a scene object holding components, with its active state and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";

		public GameObject(string name) {
			m_Name = name;
			m_IsAsset = Engine.buildingAsset;
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) {
				AddComponent(t);
			}
		}

		public Transform transform {
			get { return m_Transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		/// <summary>
		/// Any int is kept as the layer, while Unity accepts only 0 to 31 and logs an error for
		/// anything else.
		/// </summary>
		public int layer { get; set; }

		public string tag {
			get { return m_Tag; }
			// Any string becomes the tag here, while Unity throws when the tag is not defined in
			// the project.
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag) {
			return m_Tag == tag;
		}

		public bool activeSelf {
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy {
			get {
				if (!m_ActiveSelf || m_IsAsset || m_Destroyed) {
					return false;
				}
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (m_ActiveSelf == value) {
				return;
			}
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActiveChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in m_Components) {
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in m_Components) {
				if (c is T t && !c.m_Destroyed) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			m_Transform.Collect(found, includeInactive, typeof(T));
			return found.ToArray();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = m_Transform; t != null; t = t.parent) {
				if (t.gameObject.activeInHierarchy) {
					T c = t.gameObject.GetComponent<T>();
					if (c != null && !c.Equals(null)) {
						return c;
					}
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.Roots()) {
					if (root.m_Name == parts[0] && root.activeInHierarchy) {
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) {
							return t.gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.AllObjects()) {
				if (go.m_Name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, while Unity throws a UnityException
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.AllObjects()) {
				if (go.m_Tag == tag && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
