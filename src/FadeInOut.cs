/*
 * Loads the named level one second after LoadNextLevel is called, using a coroutine that waits and
 * then calls Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {
	public void LoadNextLevel(string name) {
		StartCoroutine (LevelLoad (name));
	}
	IEnumerator LevelLoad(string name) {
		yield return new WaitForSeconds (1f);
		Application.LoadLevel(name);
	}
}
