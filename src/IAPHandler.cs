/*
 * The game's side of in-app purchases. BuyProductID asks the store's billing for a product; only
 * a paid purchase grants the item that the shop's IAPItemUI holds for that product: its reward in
 * coins or lives, or, for a non-consumable, the "non_consumable_<name>_bought" flag that the ad
 * checks read. An unpaid purchase grants nothing and is reported.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPHandler : MonoBehaviour
{
    private static IAPHandler instance;

    public static IAPHandler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<IAPHandler>();
            }
            return instance;
        }
    }

    public void BuyProductID(string productId)
    {
        if (!Billing.Purchase(productId))
        {
            Debug.Log("Purchase failed: " + productId + " was not paid for, nothing is added.");
            return;
        }
        IAPItem item = FindItem(productId);
        Debug.Log("Purchase done: " + productId);
        if (item.productType == ProductType.NonConsumable)
        {
            PlayerPrefs.SetString("non_consumable_" + item.name + "_bought", "true");
        }
        switch (item.buyableType)
        {
            case BuyableItemType.Coins:
                PlayerInfo.Instance.AddBreadCurrency(item.reward);
                break;
            case BuyableItemType.Energy:
                LifeSystem.Instance.AddLife(item.reward);
                break;
        }
    }

    public void RestorePurchases()
    {
        if (Billing.Restore())
        {
            Debug.Log("Purchases restored.");
        }
        else
        {
            Debug.Log("Restore failed: no purchases to restore.");
        }
    }

    private IAPItem FindItem(string productId)
    {
        foreach (IAPItemUI itemUI in FindObjectsOfType<IAPItemUI>())
        {
            if (itemUI.itemReference.productName == productId)
            {
                return itemUI.itemReference;
            }
        }
        return null;
    }
}
