// Engine stand-in (not Unity): the base of every engine object, with Unity's null (a destroyed object equals null).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		internal string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		readonly int m_InstanceID = nextId++;

		public virtual string name {
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID() {
			return m_InstanceID;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode() {
			return m_InstanceID;
		}

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (!obj) {
				return;
			}
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			// A child is handled by marking its root, with no warning; Unity logs a warning that
			// this only works for root GameObjects.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) {
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone(original, null, false, null);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Engine.Clone(original, null, false, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)Engine.Clone(original, parent, false, null);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Object o in Engine.FindActive(type)) {
				return o;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (Object o in Engine.FindActive(typeof(T))) {
				found.Add((T)o);
			}
			return found.ToArray();
		}
	}
}
