/*
 * Handles the replay-for-ad flow behind a curtain. A lazily found singleton chooses on enable
 * which replay button to show. FreeReplay hides the banner, raises the curtain and then requests
 * the freeReplay ad. FreePlayAllowed starts the replay through puzzleChangeGameType and lowers the
 * curtain back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideo : MonoBehaviour {
	private static RewardedVideo instance;
	public GameObject noRewardReplayButton;
    public GameObject rewardReplayButton;
	public RectTransform videoAdCurtain;
	public PuzzleChangeGameType puzzleChangeGameType;

	public DisplayBannerAd bannerAdController;

	public static RewardedVideo Instance
	{
		get
		{
			if (instance == null)
			{
				// FindObjectOfType returns null when no RewardedVideo exists, and the rename on
				// the next line would then throw.
				instance = GameObject.FindObjectOfType<RewardedVideo>();
				instance.gameObject.name = "[Rewarded Video Instance]";
			}
			return instance;
		}
	}
    
	void OnEnable()
	{
		if (instance == null)
		{
			instance = GameObject.FindObjectOfType<RewardedVideo>();
			instance.gameObject.name = "[Rewarded Video Instance]";
		}
            // With no lives left and no ad available, neither button is touched, so both keep
            // their earlier active states.
            if (LifeSystem.Instance.GetCurrentLives () <= 0) {
                    if (AdsSystem.Instance.CheckIfRewardAdAvailable ()) {
                    rewardReplayButton.SetActive (true);
                        noRewardReplayButton.SetActive (false);
                    }
            } else {
                noRewardReplayButton.SetActive (true);
                rewardReplayButton.SetActive (false);
            }
	}

	public void FreeReplay()
	{
		
        bannerAdController.ManualDisableAd ();
        StartCoroutine (ShowAd ());
	}
		
	IEnumerator ShowAd()
	{
		// The curtain grows by 2 per real second, so from 0 it passes 1 in about half a second.
		// Unscaled time keeps it moving even when timeScale is 0.
		while (videoAdCurtain.localScale.y <= 1f)
		{
			Vector2 scale = videoAdCurtain.localScale;
			scale.y += Time.unscaledDeltaTime * 2f;
			videoAdCurtain.localScale = scale;
			yield return new WaitForEndOfFrame ();
		}
        // Waits half a second of real time once the curtain covers the screen, then asks for the
        // ad.
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.5f));
		AdsSystem.Instance.ShowAd ("freeReplay");
	}

	public void FreePlayAllowed ()
	{
		StartCoroutine (Load ());
	}

	public void CurtainReset()
	{
		videoAdCurtain.localScale = new Vector2(videoAdCurtain.localScale.x,0f);
	}

	IEnumerator Load()
	{
		puzzleChangeGameType.FreeReplay ();
		// The curtain shrinks by 5 per real second, so from about 1 it closes in roughly 0.2 s. It
		// can overshoot below zero, and CurtainReset then sets it to exactly 0.
		while (videoAdCurtain.localScale.y > 0f)
		{
			Vector2 scale = videoAdCurtain.localScale;
			scale.y -= Time.unscaledDeltaTime * 5f;
			videoAdCurtain.localScale = scale;
			yield return new WaitForEndOfFrame ();
		}
		CurtainReset ();
	}
}
