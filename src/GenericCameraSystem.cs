/*
 * Shakes the object's position with random offsets on x and y for a set time, then returns it
 * exactly to rest. Shake and GameoverShake differ only in strength and length.
 */
using UnityEngine;
using System.Collections;

public class GenericCameraSystem : MonoBehaviour {
	private float shakeAmount;
	private float shakeTime;
	private bool shaking = false;
	private Vector3 shakeOffset;

	public void Shake() {
		StartShake (0.1f, 0.25f);
	}

	public void GameoverShake() {
		StartShake (0.3f, 0.6f);
	}

	void StartShake(float amount, float time) {
		shakeAmount = amount;
		shakeTime = time;
		// A shake started while another runs only resets amount and time, restarting the countdown
		// without a second coroutine.
		if (!shaking) {
			shaking = true;
			StartCoroutine (ShakeUpdate ());
		}
	}

	IEnumerator ShakeUpdate() {
		while (shakeTime > 0) {
			// Removing the previous offset before adding the new one keeps the camera from
			// drifting away from rest.
			transform.position -= shakeOffset;
			shakeOffset = new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			transform.position += shakeOffset;
			shakeTime -= Time.deltaTime;
			yield return null;
		}
		transform.position -= shakeOffset;
		shakeOffset = Vector3.zero;
		shaking = false;
	}
}
