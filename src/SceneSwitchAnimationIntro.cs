/*
 * Switches scenes behind an animated full-screen cover. In scene index 0 it requests Intro at
 * Start. When animate is set, Load shows the cover, waits, loads the scene asynchronously, cleans
 * up memory, then plays the exit animation and hides the animator object. When animate is clear,
 * it cleans up and loads synchronously instead.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneSwitchAnimationIntro : MonoBehaviour
{
	public SceneSwitchAnimationAnimator animator;
	public bool animate=true;
	string enterAnimation = "FullBlackerAnimationEnter";
	string exitAnimation = "FullBlackerAnimationExit";

	#region Load next scene
	void Start()
	{
		//for first load load intro if not already on intro
		if (Application.loadedLevel == 0)
		{
            ChangeScene("Intro");
		}
	}

	public void ChangeScene(string sceneName)
	{
		//change screen
        if (animate) StartCoroutine(Load(sceneName));
		else 
        {
			// Turns animation back on, so only this one change skips the cover.
			animate = true;
			CleanUp ();
			Application.LoadLevel (sceneName);
		}
	}

	#endregion

	#region Scene load and music

	/// <summary>
	/// Holds the latest async load; it stays set once finished.
	/// </summary>
	AsyncOperation async = null; // used for async loading
	

	void Update ()
	{
		if (async == null) return;
	}

	/// <summary>
	/// Unloads unreferenced assets, forces a garbage collection and warms up all shaders, all on
	/// the calling frame.
	/// </summary>
	public static void CleanUp()
	{
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		Shader.WarmupAllShaders ();
	}
	IEnumerator Load(string sceneName)
	{
        // The WaitForSeconds calls below use scaled time, so a paused game would stall the
        // transition without this reset.
        Time.timeScale = 1f;
		animator.FinishReset();

        UIAudioLibrary.PlayTransition ();
        animator.animator.gameObject.SetActive (true);

        if (Application.loadedLevel == 0)
        {
			//no entry animation for intro
        }
        else
        {
            // The enter animation is skipped when leaving scene 0, so the intro starts without a
            // cover animation.
            animator.animator.Play(enterAnimation);
        }


        yield return new WaitForSeconds(0.6f); // 1st time yield gives some time for scene to transition to the bg color
		// Low priority limits the per-frame work of background loading, so the cover animation
		// keeps playing smoothly.
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		async = Application.LoadLevelAsync(sceneName);

        while (!async.isDone)  
		{
			Debug.Log ("still loading");
			// Yielding the AsyncOperation resumes the coroutine once loading completes, so this
			// loop normally runs once.
			yield return async;
		}
		CleanUp();
		yield return null;
        UIAudioLibrary.PlayTransitionEnd ();
        animator.animator.Play(exitAnimation);
		// animate is already true on this path; the assignment keeps the next ChangeScene
		// animated.
		animate = true;
        yield return new WaitForSeconds(0.6f);

		animator.gameObject.SetActive (false);
	}
	#endregion
}
