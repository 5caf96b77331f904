/*
 * Shifts this object horizontally from its Awake position, opposite to toFollow's local x. For
 * example, an x of 100 moves it by -1.01.
 */
using UnityEngine;

public class FollowerScreenSlide : MonoBehaviour {
	Vector3 originalPosition;
	public RectTransform toFollow;

	void Awake() {
		originalPosition = transform.position;
	}

	void Update () {
		Vector3 pos = originalPosition;
		pos.x += toFollow.localPosition.x * -0.0101f;
		transform.position = pos;
	}
}
