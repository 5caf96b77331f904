/*
 * Drives a watch-ad button. Every frame it enables the button with a WATCH label when AdsSystem
 * has a rewarded ad ready and none is showing. Otherwise it disables the button and shows CHECK
 * LATER at a smaller scale. WatchButton asks for the rewardedVideo ad. The static RewardCoin opens
 * the reward popup and grants the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RewardedAds : MonoBehaviour {
    public Button buyButton;
    public Text itemPrice;

    public static void RewardCoin ()
    {
        PopupSystem.Instance.Open (Popups.ReceiveReward);
        // The currency grant and the displayed reward both use 200 and must match.
        PlayerInfo.Instance.AddBreadCurrency (200);
        RewardItems.Instance.SetReward (200);
    }

    void Update () {
        UpdateButton ();
    }

    void UpdateButton ()
    {
        if (AdsSystem.Instance.CheckIfRewardAdAvailable () && AdsSystem.unityAdsStatus != UnityAdsStatus.SHOWING) {
            buyButton.interactable = true;
            itemPrice.text = "WATCH";
            itemPrice.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
        } else {
            buyButton.interactable = false; 
            itemPrice.text = "CHECK\nLATER";
            itemPrice.transform.localScale = new Vector3 (0.42f, 0.42f, 1f);
        }
    }

    public void WatchButton()
    {
        if (AdsSystem.Instance.CheckIfRewardAdAvailable ())
            AdsSystem.Instance.ShowAd ("rewardedVideo");
    }
}
