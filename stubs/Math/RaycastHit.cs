// Engine stand-in (not Unity): RaycastHit, what a raycast struck: the point and the collider.
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point { get; set; }
		public Collider collider { get; internal set; }
	}
}
