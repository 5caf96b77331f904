/*
 * Shows or hides the ad banner for this popup only when DisplayBannerAds is set, and can hide its
 * own object.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour {

    public bool DisplayBannerAds;
    
    public void HideGoogleAds()
    {
        if (DisplayBannerAds)
        {
            // The banner stays up while PopupSystem reports any popup still on.
            if (!PopupSystem.Instance.CheckIfAnyIsPopupOn())
            {
                AdsSystem.Instance.HideBanner();
            }
        }
    }

    public void ShowGoogleAds()
    {
        if (DisplayBannerAds)
        {
            // Skips the show call when AdsSystem already flags the banner as shown.
            if (!AdsSystem.Instance.bannerShown)
            {
                AdsSystem.Instance.ShowBanner();
            }
        }
    }

    public void DeactivateUI()
    {
        gameObject.SetActive(false);
    }
}
