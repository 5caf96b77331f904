// Engine stand-in (not Unity): the transform hierarchy, with real position/rotation/scale composition.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal Transform() {
		}

		public Vector3 localPosition {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation {
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale {
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root {
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount {
			get { return m_Children.Count; }
		}

		public void SetParent(Transform p) {
			SetParent(p, true);
		}

		/// <summary>
		/// Unity refuses a parent that is this transform or one of its descendants; there is no
		/// such check here, so such a cycle makes root and position recurse endlessly.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == m_Parent) {
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_Parent != null) {
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p;
			if (p != null) {
				p.m_Children.Add(this);
			}
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.ActiveChanged(gameObject, wasActive);
		}

		static float Div(float a, float b) {
			return b == 0f ? a : a / b;
		}

		public Transform GetChild(int index) {
			return m_Children[index];
		}

		public void SetSiblingIndex(int index) {
			if (m_Parent == null) {
				// A root transform keeps its place here; in Unity this call reorders root objects
				// within the scene.
				return;
			}
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Insert(Math.Max(0, Math.Min(index, m_Parent.m_Children.Count)), this);
		}

		public void SetAsFirstSibling() {
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling() {
			SetSiblingIndex(int.MaxValue);
		}

		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.m_Children) {
					if (c.gameObject.m_Name == part && !c.m_Destroyed) {
						next = c;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) {
			return Find(n);
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(m_Children).GetEnumerator();
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) {
			return rotation * d;
		}

		public void Translate(Vector3 translation) {
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) {
				m_LocalRotation = m_LocalRotation * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void Rotate(float x, float y, float z) {
			Rotate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(float x, float y, float z, Space relativeTo) {
			Rotate(new Vector3(x, y, z), relativeTo);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) {
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}

		internal void Collect<T>(List<T> found, bool includeInactive, Type type) {
			if (!includeInactive && !gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component c in gameObject.m_Components) {
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) {
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in m_Children.ToArray()) {
				child.Collect(found, includeInactive, type);
			}
		}
	}
}
