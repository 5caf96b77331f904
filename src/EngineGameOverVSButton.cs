/*
 * Runs the versus end screen. OnEnable resets the timer and allows an ad unless endscreenLast is
 * set. With autoStart on, Update counts down five real-time seconds in every timerText. It then
 * either starts ShowAd once or resets the curtain and reloads the round through EngineGameOverVS.
 * ShowAd widens videoAdCurtain before asking AdsSystem to show an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EngineGameOverVSButton : MonoBehaviour 
{
	public EngineGameOverVS engineGameOverVS;
	public EndscreenVSWin endscreenVSwin;
	public bool autoStart;
	public Text[] timerText;
	private float restartAt;
	public static bool displayAd = true;
	public RectTransform videoAdCurtain;
	public GameObject[]	videoAdText;
	private bool adCalled = false;
	
	void OnEnable()
	{
		restartAt = 0f;
		adCalled = false;
		if (endscreenVSwin.endscreenLast)
			displayAd = false;
		else
			displayAd = true;
	}
	
	public void NextRound()
	{
		engineGameOverVS.LoadNextRound();

	}


	public void Update()
	{
		if (!autoStart)
			return;
		
		// A restartAt of 0 means the countdown has not started. It runs on realtimeSinceStartup,
		// so timeScale does not affect it: enabled at 100.0, the deadline is 105.0, and at 102.5
		// the text reads "2.50".
		if (restartAt <= 0f)
		{
			restartAt = Time.realtimeSinceStartup + 5f;
		}
		else if (restartAt < Time.realtimeSinceStartup)
		{
			foreach(Text text_ in timerText)
			{
				text_.text = "START";
			}
			// A stored purchase flag equal to the string "true" turns ads off.
			if (PlayerPrefs.HasKey("non_consumable_removeAds_bought"))
			{
				if (PlayerPrefs.GetString("non_consumable_removeAds_bought") == "true")
				{
					displayAd = false;
				}
			}
			if (displayAd)
			{
				if (AdsSystem.Instance.CheckIfAdAvailable())
				{
					Debug.LogError("AD AVAILABLE");

					Debug.LogError(PuzzlerEngineVSList.stats.roundsAmount + "ROUNDS AMMOUNT");

					// An ad runs only when roundsAmount is 1, and adCalled starts it once. The
					// round reloads one frame after the status reads FINISHED; in every other case
					// displayAd is cleared and the next frame reloads.
					if (PuzzlerEngineVSList.stats.roundsAmount == 1)
					{
						if (!adCalled)
						{
							adCalled = true;
							AdsSystem.unityAdsStatus = UnityAdsStatus.SHOWING;
							StartCoroutine(ShowAd());
						}

						if(AdsSystem.unityAdsStatus == UnityAdsStatus.FINISHED)
							displayAd = false;
					}
					else
						displayAd = false;
					
				}
				else
					displayAd = false;
			}
			else
			{
				CurtainReset();
				NextRound();
			}
		}
		else
		{
			foreach(Text text_ in timerText)
			{
				text_.text = (restartAt - Time.realtimeSinceStartup).ToString("0.00");
			}
		}
		
	}
	
	private IEnumerator ShowAd()
	{
		// The x scale grows by 3 per second of unscaled time, so from 0 it passes 1 after about
		// 0.33 s; a 2-second real-time wait follows before the ad.
		while (videoAdCurtain.localScale.x <= 1f)
		{
			Vector2 scale = videoAdCurtain.localScale;
			scale.x += Time.unscaledDeltaTime * 3f;
			videoAdCurtain.localScale = scale;
			
			yield return new WaitForEndOfFrame();
		}
		
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2f));
		AdsSystem.Instance.ShowAd(string.Empty);
		
		
		yield break;
	}
	
	public void CurtainSet()
	{
		videoAdCurtain.localScale = new Vector2(1f, 1f);
	}
	
	public void CurtainReset()
	{
		videoAdCurtain.localScale = new Vector2(0f, 1f);
	}
}
