// Engine stand-in (not Unity): physics as plain data. Each collider is taken as a sphere at its object's position: raycasts
// hit those spheres, and the host's frame delivers contacts (OnCollisionEnter, OnTriggerEnter) with the types below.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The host's physics step: a pair of active colliders that starts to overlap, one of them with a Rigidbody, gets
		// OnTriggerEnter on both sides when either is a trigger, else OnCollisionEnter.
		internal static void Step() {
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b)) {
						continue;
					}
					now.Add((a, b));
					if (touching.Contains((a, b)) || (a.attachedRigidbody == null && b.attachedRigidbody == null)) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
						Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
					} else {
						Engine.SendMessage(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						Engine.SendMessage(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			}
			touching = now;
		}

		static float Radius(Collider c) {
			return c is SphereCollider s ? s.radius : c is CharacterController cc ? cc.radius : 0f;
		}

		// The enabled colliders on active objects.
		static List<Collider> Colliders() {
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Engine.AllObjects()) {
				foreach (Component c in go.m_Components) {
					if (c is Collider collider && go.activeInHierarchy && collider.enabled) {
						colliders.Add(collider);
					}
				}
			}
			return colliders;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		// The nearest collider whose sphere the ray enters within maxDistance (as in Unity, a ray that starts inside one
		// does not hit it).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Collider c in Colliders()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float inside = Radius(c) * Radius(c) - (toCentre.sqrMagnitude - along * along);
				float distance = along - (float)Math.Sqrt(inside);
				if (inside >= 0f && distance >= 0f && distance <= nearest) {
					nearest = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component {
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger {
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public Rigidbody attachedRigidbody {
			get { return GetComponentInParent<Rigidbody>(); }
		}
	}

	public class SphereCollider : Collider {
		[SerializeField] float m_Radius = 0.5f;

		public float radius {
			get { return m_Radius; }
			set { m_Radius = value; }
		}
	}

	public class CharacterController : Collider {
		[SerializeField] float m_Radius = 0.5f;

		public float radius {
			get { return m_Radius; }
			set { m_Radius = value; }
		}
	}

	public class Rigidbody : Component {
		// Moves the object there at once (no collision is checked on the way).
		public void MovePosition(Vector3 position) {
			transform.position = position;
		}
	}

	public struct ContactPoint {
		Vector3 m_Normal;

		public ContactPoint(Vector3 normal) {
			m_Normal = normal;
		}

		public Vector3 normal {
			get { return m_Normal; }
		}
	}

	// What the host passes to OnCollisionEnter/Stay/Exit: the other object and the contacts.
	public class Collision {
		readonly GameObject m_GameObject;
		readonly ContactPoint[] m_Contacts;

		// With no contact given, one contact of normal zero.
		public Collision(GameObject other, params ContactPoint[] contacts) {
			m_GameObject = other;
			if (contacts == null || contacts.Length == 0) {
				contacts = new ContactPoint[] { new ContactPoint(new Vector3(0f, 0f, 0f)) };
			}
			m_Contacts = contacts;
		}

		public GameObject gameObject {
			get { return m_GameObject; }
		}

		public Transform transform {
			get { return m_GameObject != null ? m_GameObject.transform : null; }
		}

		public ContactPoint[] contacts {
			get { return m_Contacts; }
		}
	}

	// What OnControllerColliderHit gets: the object the controller ran into (the host moves no controller, so it sends none).
	public class ControllerColliderHit {
		readonly GameObject m_GameObject;

		public ControllerColliderHit(GameObject hitObject) {
			m_GameObject = hitObject;
		}

		public Transform transform {
			get { return m_GameObject != null ? m_GameObject.transform : null; }
		}
	}
}
