// Engine stand-in (not Unity): Camera with a fixed screen mapping, orthographic-style: the screen's centre is the
// camera's position, orthographicSize world units are half the screen's height, along the camera's right and up axes.
// Nothing is rendered; fieldOfView is kept as data and does not change the mapping.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] float m_OrthographicSize = 5f;

		public float fieldOfView {
			get { return m_FieldOfView; }
			set { m_FieldOfView = value; }
		}

		public float orthographicSize {
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		// The first enabled camera on an active object tagged "MainCamera"; null if there is none.
		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c.enabled && c.gameObject != null && c.gameObject.CompareTag("MainCamera")) {
						return c;
					}
				}
				return null;
			}
		}

		// Every enabled camera on an active object.
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c.enabled) {
						list.Add(c);
					}
				}
				return list.ToArray();
			}
		}

		float PixelsPerUnit {
			get {
				float size = m_OrthographicSize;
				if (size <= 0f) {
					size = 5f;
				}
				return Screen.height / (2f * size);
			}
		}

		void Axes(out Vector3 right, out Vector3 up, out Vector3 forward) {
			Quaternion q = transform.rotation;
			right = q * new Vector3(1f, 0f, 0f);
			up = q * new Vector3(0f, 1f, 0f);
			forward = q * new Vector3(0f, 0f, 1f);
		}

		static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		// x, y in pixels from the bottom-left corner; z = distance in front of the camera in world units.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Axes(out Vector3 right, out Vector3 up, out Vector3 forward);
			Vector3 d = position - transform.position;
			float ppu = PixelsPerUnit;
			return new Vector3(Screen.width * 0.5f + Dot(d, right) * ppu, Screen.height * 0.5f + Dot(d, up) * ppu, Dot(d, forward));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Axes(out Vector3 right, out Vector3 up, out Vector3 forward);
			float ppu = PixelsPerUnit;
			float u = (position.x - Screen.width * 0.5f) / ppu;
			float v = (position.y - Screen.height * 0.5f) / ppu;
			return transform.position + right * u + up * v + forward * position.z;
		}

		// A ray from the point on the camera's plane under that screen point, along the camera's forward axis.
		public Ray ScreenPointToRay(Vector3 position) {
			Axes(out Vector3 right, out Vector3 up, out Vector3 forward);
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(origin, forward);
		}
	}
}
