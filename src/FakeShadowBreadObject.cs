/*
 * Keeps this object at a fixed offset from shadowParent, copying the parent's scale each frame
 * while holding the rotation it had at Start.
 */
using UnityEngine;

public class FakeShadowBreadObject : MonoBehaviour {
	public Transform shadowParent;
	private Quaternion originalRotation;
	private Vector3 offset;
	private Vector3 offsetScale;
	// Use this for initialization

	void Start () {
		originalRotation = transform.rotation;
		// The offset is taken once in Start, so later parent moves are followed while the starting
		// gap is kept.
		offset = transform.position - shadowParent.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = offset + shadowParent.transform.position;
		transform.localScale = shadowParent.transform.localScale;
		transform.rotation = originalRotation;
	}
}
