/*
 * Shows the bread currency and animates it when other code sets the static target and raises
 * updateCurrencyDisplay. Update consumes that flag to start a single count-up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CurrencyUI : MonoBehaviour {

	public Text currencyText;
    public static bool updateCurrencyDisplay = false;
    public static float currentMoneyDisplay;
    public static float moneyAfterAdding;

	// Use this for initialization
	void Awake () {
		currencyText.text = ScoreText.ScoreConvertMoney(PlayerInfo.Instance.PlayerBreadCurrency);
		updateCurrencyDisplay = false;
		}
	
	// Update is called once per frame
	void Update () 
    {
        if (updateCurrencyDisplay)
        {
            StartCoroutine(CoinAnimateLerp());
            updateCurrencyDisplay = false;
        }

	}

    /// <summary>
    /// Each frame, the shown value moves by the unscaled frame time as a fraction of the remaining
    /// gap: about 1.7% per frame at 60 fps, roughly 63% after one second. The real balance is then
    /// shown. Unscaled time keeps it running at a time scale of zero.
    /// </summary>
    IEnumerator CoinAnimateLerp()
    {
        float elapsedTime= 0;
        while (elapsedTime < 1)
        {
            currentMoneyDisplay = Mathf.Lerp(currentMoneyDisplay, moneyAfterAdding,Time.unscaledDeltaTime);
            currencyText.text = ScoreText.ScoreConvertMoney(currentMoneyDisplay);

            elapsedTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        currencyText.text = ScoreText.ScoreConvertMoney(PlayerInfo.Instance.PlayerBreadCurrency);
    }
		 	
     
	public void PopupCoins()
	{
		PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
	}

}
