/*
 * On click, plays the AudioSource if one exists, then calls DebugUnlock on the assigned pane.
 */
using UnityEngine;

public class GameAwardForceUnlock : MonoBehaviour
{

	public GameAwardPane award;

	void OnMouseDown ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Play ();
		}
		award.DebugUnlock ();
	}
}
