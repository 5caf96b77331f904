/*
 * Toggle button. A click squashes it, flips the checked state and icon at once, then eases back to
 * rest. Interact can also be called directly to set the state without any animation.
 */
using UnityEngine;
using System.Collections;

public class CheckButton : MonoBehaviour
{
	public GameObject checkIcon;
	public bool isChecked;

	Vector3 originalScale;
	Vector3 originalPos;

	void Awake ()
	{
		originalScale = transform.localScale;
		originalPos = transform.localPosition;
	}

	void OnMouseDown ()
	{
		// Clicks are ignored while the scale is off its resting value, that is, during the return
		// animation, so one press flips the state only once.
		if (originalScale != transform.localScale) {
			return;
		}
		transform.localScale = originalScale * 0.85f;
		transform.localPosition = originalPos + Vector3.down * 0.5f;
		StopCoroutine ("ClickStart");
		StartCoroutine ("ClickStart");
	}

	public void Interact (bool isChecked)
	{
		checkIcon.SetActive (isChecked);
		this.isChecked = isChecked;
	}

	IEnumerator ClickStart ()
	{
		// The state flips when the animation starts, not when it ends.
		Interact (!isChecked);

		while (Vector3.Distance (transform.localScale, originalScale) > 0.05f) {
			transform.localScale = Vector3.Lerp (transform.localScale, originalScale, Time.deltaTime * 9);
			transform.localPosition = Vector3.Lerp (transform.localPosition, originalPos, Time.deltaTime * 12);
			yield return new WaitForEndOfFrame ();
		} 

		// Snapping to the exact rest values is what lets the guard in OnMouseDown accept the next
		// click.
		transform.localScale = originalScale;
		transform.localPosition = originalPos;
	}
}
