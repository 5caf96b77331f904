/*
 * Button hook that opens the coin in-app purchase popup through the shared PopupSystem.
 */
using UnityEngine;

public class OpenPremiumStore : MonoBehaviour
{
    public void ManualOpenStore()
    {
        PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
    }
}
