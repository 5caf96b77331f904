/*
 * Shows the banner ad when enabled and hides it when disabled, unless automatic display is off;
 * the static DisplayAd records the last requested state.
 */
using UnityEngine;

public class DisplayBannerAd : MonoBehaviour {
	public static bool DisplayAd;
	public bool doNotDisplayAutomatically;
    private bool disableAd = true;


	void OnEnable()
	{
        if (doNotDisplayAutomatically)
        {
            return;
        }
        // A skip requested by DoNotDisableAd only lasts until the next enable.
        disableAd = true;
		ManualEnableAd();
	}

	public void ManualEnableAd()
	{
        DisplayAd = true;

        if (AdsSystem.Instance)
        {
            AdsSystem.Instance.ShowBanner();
        }
    }

	public void ManualDisableAd()
	{
        if (disableAd)
        {
            DisplayAd = false;
			if (AdsSystem.Instance) 
			{
                AdsSystem.Instance.HideBanner();
                // Hiding also requests a new banner for the next show.
                AdsSystem.Instance.RequestBanner();
            }          
        }
  
	}
	
	void OnDisable()
	{
        if (doNotDisplayAutomatically)
        {
            return;
        }
        ManualDisableAd();
	}

    public void DoNotDisableAd()
    {
        disableAd = false;
    }
}
