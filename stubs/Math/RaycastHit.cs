// Engine stand-in (not Unity): RaycastHit, what a raycast struck (the stand-in's Physics never fills one).
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point { get; set; }
		public Collider collider { get; internal set; }
	}
}
