/*
 * Shows the logo only the first time this component wakes in a run, using a static flag. That
 * first time, it waits four seconds of real time, fades the logo's CanvasGroup out and then hides
 * it.
 */
using UnityEngine;
using System.Collections;

public class ValdeVelSplashScreenLogo : MonoBehaviour {
	public static bool launchedLogo = false;
	public GameObject logo;
	// Use this for initialization
	void Awake ()
	{
		if (launchedLogo) {
			logo.SetActive(false);
		} else {
			logo.SetActive(true);
			StartCoroutine (SplashAnimation ());
		}

		launchedLogo = true;
	}

	IEnumerator SplashAnimation() {
		yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (4f));
		while (logo.GetComponent<CanvasGroup> ().alpha > 0) {
			// Unscaled time keeps the fade running even at time scale 0. At 6 alpha per second, it
			// lasts about a sixth of a second.
			logo.GetComponent<CanvasGroup> ().alpha -= Time.unscaledDeltaTime * 6f;
			yield return new WaitForEndOfFrame ();
		}
		logo.SetActive (false);
	}
}
