/*
 * Follows shadowOf on the x and z axes each frame while keeping its own height.
 */
using UnityEngine;

public class FakeShadowObject : MonoBehaviour {
	public Transform shadowOf;

	void Update() {
		transform.position = new Vector3 (shadowOf.position.x, transform.position.y, shadowOf.position.z);
	}
}
