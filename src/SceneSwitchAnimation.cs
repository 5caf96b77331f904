using UnityEngine;
using System.Collections;

/// <summary>
/// The animated scene switch used by the game (SceneSwitchAnimationIntro is the first launch's
/// cut-down copy). ChangeScene plays the transition given by type (1 normal, 2 into a round,
/// 3 won, 4 lost), loads the scene behind it and plays it out. The transition's animation may
/// hold it on screen until its button (or the end of its typed text) releases it.
/// </summary>
public class SceneSwitchAnimation : MonoBehaviour
{
	private static SceneSwitchAnimation instance;

	public SceneSwitchAnimationAnimator animator;
	public bool animate = true;
	string enterAnimation = "FullBlackerAnimationEnter";
	string exitAnimation = "FullBlackerAnimationExit";

	AsyncOperation async = null; // used for async loading
	bool waitForButton;

	public static SceneSwitchAnimation Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<SceneSwitchAnimation>();
			}
			return instance;
		}
	}

	#region Load next scene
	public void ChangeScene(string sceneName, int type)
	{
		//change screen
		if (animate) StartCoroutine(Load(sceneName, type));
		else
		{
			animate = true;
			CleanUp();
			Application.LoadLevel(sceneName);
		}
	}
	#endregion

	#region Animation events
	// The enter animation has reached its button: hold the transition until it is released.
	public void FinishedAnimationWaitForButton()
	{
		waitForButton = true;
	}

	// The button was pressed, or the typed text is complete: the transition may go on.
	public void DontWaitForButton()
	{
		waitForButton = false;
	}

	// The exit animation is over.
	public void FinishedLoading()
	{
		animator.gameObject.SetActive(false);
	}
	#endregion

	#region Scene load
	public static void CleanUp()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Shader.WarmupAllShaders();
	}

	IEnumerator Load(string sceneName, int type)
	{
		Time.timeScale = 1f;
		waitForButton = false;
		animator.FinishReset();

		UIAudioLibrary.PlayTransition();
		animator.animator.gameObject.SetActive(true);
		animator.animator.SetInteger("Type", type);
		animator.animator.Play(enterAnimation);

		yield return new WaitForSeconds(0.6f); // gives the enter animation time to cover the screen
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		async = Application.LoadLevelAsync(sceneName);

		while (!async.isDone)
		{
			yield return async;
		}
		CleanUp();
		yield return null;
		while (waitForButton)
		{
			yield return null;
		}
		UIAudioLibrary.PlayTransitionEnd();
		animator.animator.Play(exitAnimation);
		animate = true;
		yield return new WaitForSeconds(0.6f);

		animator.gameObject.SetActive(false);
	}
	#endregion
}
