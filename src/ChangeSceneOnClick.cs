/*
 * On click, shrinks the object to 85% and drops it half a unit, then eases scale and position back
 * each frame. The configured scene loads only once the scale is within 0.05 of its original value.
 */
using UnityEngine;
using System.Collections;

public class ChangeSceneOnClick : MonoBehaviour
{
	public int sceneNumber;

	public void OnMouseDown ()
	{
		StartCoroutine ("ClickStart");
	}

	IEnumerator ClickStart ()
	{
		Vector3 originalScale = transform.localScale;
		Vector3 originalPos = transform.localPosition;
		transform.localScale = originalScale * 0.85f;
		transform.localPosition = originalPos + Vector3.down * 0.5f;

		// The loop ends on scale alone, so the position may not be fully restored when
		// LoadingScreen.LoadScene runs.
		while (Vector3.Distance (transform.localScale, originalScale) > 0.05f) {
			transform.localScale = Vector3.Lerp (transform.localScale, originalScale, Time.deltaTime * 9);
			transform.localPosition = Vector3.Lerp (transform.localPosition, originalPos, Time.deltaTime * 12);
			yield return new WaitForEndOfFrame ();
		} 

        LoadingScreen.LoadScene(sceneNumber);
	}
}
