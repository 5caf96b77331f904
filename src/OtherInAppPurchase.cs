/*
 * Hides the restore button whenever enabled and forwards restore requests to IAPHandler when an
 * instance exists.
 */
using UnityEngine;

public class OtherInAppPurchase : MonoBehaviour
{
    public GameObject restorePurchasePanelButton;
    void OnEnable()
    {
        restorePurchasePanelButton.SetActive(false);
    }

    public void RestorePurchases()
    {
        if (IAPHandler.Instance)
        {
            IAPHandler.Instance.RestorePurchases();
        }
    }
}
