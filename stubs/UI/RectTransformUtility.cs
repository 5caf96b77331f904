// Engine stand-in (not Unity): RectTransformUtility, mapping a screen point into a RectTransform's local space.
namespace UnityEngine {
	public sealed class RectTransformUtility {
		RectTransformUtility() {
		}

		// With no camera (an overlay canvas) the screen point is a world point on the rect's plane; with a camera,
		// the camera's ray through the point meets the rect's plane. False when the ray misses that plane.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = new Vector2(0f, 0f);
			if (rect == null) {
				return false;
			}
			Vector3 world;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) {
				return false;
			}
			Vector3 local = rect.InverseTransformPoint(world);
			localPoint = new Vector2(local.x, local.y);
			return true;
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
			worldPoint = new Vector3(0f, 0f, 0f);
			if (rect == null) {
				return false;
			}
			Vector3 origin;
			Vector3 direction;
			if (cam == null) {
				origin = new Vector3(screenPoint.x, screenPoint.y, -1000f);
				direction = new Vector3(0f, 0f, 1f);
			} else {
				Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
				origin = ray.origin;
				direction = ray.direction;
			}
			// The rect's plane: through its position, facing along its forward axis.
			Vector3 normal = rect.rotation * new Vector3(0f, 0f, 1f);
			float denominator = Vector3.Dot(direction, normal);
			if (Mathf.Abs(denominator) < 1e-6f) {
				return false;
			}
			float distance = Vector3.Dot(rect.position - origin, normal) / denominator;
			if (distance < 0f && cam != null) {
				return false;
			}
			worldPoint = origin + direction * distance;
			return true;
		}
	}
}
