/*
 * Plays the attached AudioSource on every enable, but only when GameSettings.GetSound returns
 * true.
 */
using UnityEngine;

public class AudioSFX : MonoBehaviour {
	void OnEnable () {
		if (GameSettings.GetSound ()) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
