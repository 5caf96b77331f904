using UnityEngine;
using StandIn.Ads;

/// <summary>
/// The game's ads: the banner, the interstitial (placement "") and the rewarded videos. A watched
/// rewarded video pays out by its placement: "rewardedVideo" gives coins, "freeReplay" a free
/// replay. Ads stay off once the remove-ads purchase is recorded.
/// </summary>
public class AdsSystem : MonoBehaviour
{
	private static AdsSystem instance;

	public static UnityAdsStatus unityAdsStatus;

	public bool bannerShown;
	public int missionFinishedCounter;

	public static AdsSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<AdsSystem>();
			}
			return instance;
		}
	}

	public bool shouldShowBannerAd
	{
		get
		{
			return PlayerPrefs.GetString("non_consumable_removeAds_bought") != "true";
		}
	}

	#region Banner
	public void ShowBanner()
	{
		if (!shouldShowBannerAd)
		{
			return;
		}
		AdNetwork.ShowBanner();
		bannerShown = true;
	}

	public void HideBanner()
	{
		if (!bannerShown)
		{
			return;
		}
		ForceHideBanner();
	}

	public void ForceHideBanner()
	{
		AdNetwork.HideBanner();
		bannerShown = false;
	}

	public void RequestBanner()
	{
		AdNetwork.RequestBanner();
	}
	#endregion

	#region Interstitial and rewarded video
	public bool CheckIfAdAvailable()
	{
		return AdNetwork.IsReady(string.Empty);
	}

	public bool CheckIfRewardAdAvailable()
	{
		return AdNetwork.IsReady("rewardedVideo");
	}

	public void ShowAd(string placement)
	{
		unityAdsStatus = UnityAdsStatus.SHOWING;
		AdNetwork.Show(placement, finished => AdFinished(placement, finished));
	}

	void AdFinished(string placement, bool finished)
	{
		unityAdsStatus = UnityAdsStatus.FINISHED;
		if (!finished)
		{
			return;
		}
		switch (placement)
		{
			case "rewardedVideo":
				RewardedAds.RewardCoin();
				break;
			case "freeReplay":
				RewardedVideo.Instance.FreePlayAllowed();
				break;
		}
	}
	#endregion

	public void DisplayMoreGames()
	{
		AdNetwork.ShowMoreGames();
	}
}
