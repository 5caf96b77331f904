/*
 * Drives a set of banter Animators by setting the same bool on every one of them, and OnEnable
 * turns on InGameBanter when inGame is set. The coroutines wait a fixed time before acting.
 * StartToLoadCall asks the parent VersusAnimation to change scene, and DisableUI deactivates the
 * listed objects and unloads unused assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BanterAnimation : MonoBehaviour {
	public VersusAnimation parentAnimator;
	public Animator[] banters;

	public bool inGame;

	public GameObject[] DisableObjects;


	void OnEnable(){
		if(inGame)InGameBanterOn();
	}

	public void InGameBanterOn()
	{
		foreach(Animator banter in banters)
		{
			banter.SetBool ("InGameBanter", true);
		}
	}

	public void BanterModeOn()
	{
		foreach(Animator banter in banters)
		{
			banter.SetBool ("Banter", true);
		}
	}

	IEnumerator WaitFor5()
	{
		yield return new WaitForSeconds (1.0f);

		foreach (Animator banter in banters) {
			banter.SetBool ("ShowPoster", true);
			banter.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
		}
	}

	public void StartToLoadCall()
	{
		parentAnimator.ChangeScene ("Lift VS");
	}

	IEnumerator RoundCounter()
	{
		yield return new WaitForSeconds (5.0f);

		foreach (Animator banter in banters) {
			banter.SetBool ("RoundAnimation", true);
		}
	}

	public void WinLoseAnimation(bool win)
	{
		if (win) {
			// Started by name, so these strings must match the Winner and Loser methods, which
			// only wait five seconds.
			StartCoroutine ("Winner");
		} else {
			StartCoroutine ("Loser");
		}
	}

	IEnumerator Winner()
	{
		yield return new WaitForSeconds (5.0f);
	}

	IEnumerator Loser()
	{
		yield return new WaitForSeconds (5.0f);
	}

	public void DisableUI()
	{
		foreach (GameObject UI in DisableObjects) {
			if (UI != null) {
				UI.SetActive (false);
			}
		}
		Resources.UnloadUnusedAssets ();
	}
}
