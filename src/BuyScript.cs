/*
 * Handles a shop item's purchase and equip by its buyType. Update resolves the item's list index,
 * or loads a price prefab and writes its price to a BuyScriptButtons label, on the first frame
 * only. Buy either opens the confirmation dialog or charges PlayerInfo and applies the item, and a
 * failed payment opens a coin-purchase popup. OnEquip equips bread sets and avatars that are
 * already unlocked, otherwise it opens the buy dialog, and for most other types it simply calls
 * Buy(false). Buy for Energy, Mission and TableReset reads tempResourceObject, so Update must have
 * run once before then.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adding this component also adds a BuyScript to the object.
/// </summary>
[RequireComponent(typeof(BuyScript))]
public class BuyScriptButtons : MonoBehaviour
{
    /// <summary>
    /// Price label that BuyScript.Update fills for Energy, Mission and TableReset.
    /// </summary>
    public Text text;
}

public class BuyScript : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch taken in Update, Buy and OnEquip.
    /// </summary>
    public UnlockableItemType buyType;
    /// <summary>
    /// Position in AssetList's breadSet or avatar list; it stays 0 if Update finds no data.
    /// </summary>
    private int index;
    private string indexString;
    /// <summary>
    /// Makes Update's setup run only once.
    /// </summary>
    private bool init;
    private Object fromResource;
    /// <summary>
    /// Loaded price prefab; it stays null until the first Update for Energy, Mission or TableReset.
    /// </summary>
    private GameObject tempResourceObject;

    

    /// <summary>
    /// Does its setup on the first frame; the virtual modifier lets a subclass change this.
    /// </summary>
    public virtual void Update()
    {
        if (!init)
        {
            init = true;
            switch (buyType)
            {
                case UnlockableItemType.BreadSet:
                    // BreadSet expects a BreadSetUI on the same object, and the index is taken
                    // only when its data is assigned.
                    if (gameObject.GetComponent<BreadSetUI>().data)
                    {
                        index = gameObject.GetComponent<BreadSetUI>().data.index;
                    }
                    break;
                case UnlockableItemType.Avatar:
                    if (gameObject.GetComponent<AvatarInfoPanel>())
                    {
                        if (gameObject.GetComponent<AvatarInfoPanel>().avatarUI)
                        {
                            index = gameObject.GetComponent<AvatarInfoPanel>().avatarUI.data.index;
                        }
                    }
                    // When both panels are present, AvatarUI wins because it is read second.
                    if (gameObject.GetComponent<AvatarUI>())
                    {
                        if (gameObject.GetComponent<AvatarUI>().data)
                        {
                            index = gameObject.GetComponent<AvatarUI>().data.index;
                        }
                    }
                    break;
                case UnlockableItemType.Energy:
                        // Loads from a Resources folder and casts the result to GameObject; the
                        // price is shown with the N0 format, so 1500 becomes "1,500" with the
                        // separator of the current culture.
                        fromResource = Resources.Load("Upgrades/Misc/Energy");
                        tempResourceObject = (GameObject)fromResource;
                    if (  GetComponent<BuyScriptButtons>())
                    {
                        GetComponent<BuyScriptButtons>().text.text = string.Format("{0:N0}", tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());
                    }
                    break;
                    
                case UnlockableItemType.Mission:
                        fromResource = Resources.Load("Upgrades/Misc/Skip");
                        tempResourceObject = (GameObject)fromResource;
                    if (GetComponent<BuyScriptButtons>())
                    {
                        GetComponent<BuyScriptButtons>().text.text = string.Format("{0:N0}", tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());
                    }
                    break;
                case UnlockableItemType.TableReset:
                        fromResource = Resources.Load("Upgrades/Misc/Revive");
                    tempResourceObject = (GameObject)fromResource;
                    if (GetComponent<BuyScriptButtons>())
                    {
                        GetComponent<BuyScriptButtons>().text.text = string.Format("{0:N0}", tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only BreadSet, Avatar and Upgrade honour withDialog; passing true for them opens the
    /// confirmation popup and hands this script to the dialog instead of charging. Every other type
    /// charges or purchases straight away.
    /// </summary>
    public virtual void Buy(bool withDialog)
    {
            switch (buyType)
            {
                case UnlockableItemType.BreadSet:
                    if (withDialog)
                    {
                        PopupSystem.Instance.Open(Popups.BuyConfirmationPopup);
                        BuyConfirmationDialog.Instance.Load(this.gameObject, this);
                    }
                    else
                    {
                        // Pay returns false when the player can't afford the price, and then only
                        // the coin-purchase popup opens.
                        if (PlayerInfo.Instance.Pay(AssetList.Instance.breadSet[index].price))
                        {
                            AssetList.Instance.Unlock(UnlockableItemType.BreadSet, index);
                                AnalyticsSystem.Instance.ItemBought(AssetList.Instance.breadSet[index].setName);
                            // The set was unlocked just above, so OnEquip equips it instead of
                            // reopening the buy dialog.
                            OnEquip();
                            UIAudioLibrary.PlayConfirm();
                        }
                        else
                        {
                            PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
                        }
                    }

                    break;
                case UnlockableItemType.Avatar:
                    if (withDialog)
                    {
                        PopupSystem.Instance.Open(Popups.BuyConfirmationPopup);
                        BuyConfirmationDialog.Instance.Load(this.gameObject, this);
                    }
                    else
                    {
                        if (PlayerInfo.Instance.Pay(AssetList.Instance.avatar[index].price))
                        {
                            AssetList.Instance.Unlock(UnlockableItemType.Avatar, index);
                        AnalyticsSystem.Instance.ItemBought(AssetList.Instance.avatar[index].itemname);
                            OnEquip();
                            UIAudioLibrary.PlayConfirm();
                        }
                        else
                        {
                            PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
                        }
                    }
                    break;
                case UnlockableItemType.Upgrade:
                    // At max level nothing happens, not even the dialog.
                    if (gameObject.GetComponent<UpgradeUI>().CheckIfMaxLevelReached())
                    {
                        return;
                    }
                    if (withDialog)
                    {
                        PopupSystem.Instance.Open(Popups.BuyConfirmationPopup);
                        BuyConfirmationDialog.Instance.Load(this.gameObject, this);
                    }
                    else
                    {
                        if (PlayerInfo.Instance.Pay(gameObject.GetComponent<UpgradeUI>().GetUpgradeCost()))
                        {
                        AssetList.Instance.UpgradeSkill(gameObject.GetComponent<UpgradeUI>().GetName(), GetComponent<UpgradeUI>().GetMaxLevel());
                        // Runs after UpgradeSkill, so the flag reports whether this purchase
                        // reached the max level; LoadData then refreshes the panel.
                        AnalyticsSystem.Instance.BoughtUpgrade(gameObject.GetComponent<UpgradeUI>().GetName(), gameObject.GetComponent<UpgradeUI>().CheckIfMaxLevelReached());
                            gameObject.GetComponent<UpgradeUI>().LoadData();
                            UIAudioLibrary.PlayConfirm();
                        }
                        else
                        {
                            PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
                        }
                    }
                    break;
                    
                case UnlockableItemType.Energy:
                        // Always charges straight away: it adds one energy and opens the lives
                        // popup.
                        if (PlayerInfo.Instance.Pay(tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice()))
                        {
                            PlayerInfo.Instance.Buy(BuyableItemType.Energy, 1);
                            AnalyticsSystem.Instance.ItemBought("Energy");
                            UIAudioLibrary.PlayConfirm();
                            PopupSystem.Instance.Open(Popups.LivesPopup);
                        }
                        else
                        {
                        PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
                    }
                    break;
                case UnlockableItemType.Mission:
                    Debug.Log(tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());
                    if (PlayerInfo.Instance.Pay(tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice()))
                        {
                        // A successful payment completes the current mission set; no analytics
                        // call is made on this path.
                        MissionSetUI.Instance.FinishMissionSet();
                            UIAudioLibrary.PlayConfirm();
                        }
                        else
                        {
                        PopupSystem.Instance.Open(Popups.CoinInAppPurchasePopup);
                    }
                    break;
                case UnlockableItemType.Coin:
                        // With no IAPHandler the tap is ignored silently.
                        if (!IAPHandler.Instance)
                        {
                            return;
                        }
                        IAPHandler.Instance.BuyProductID(this.GetComponent<IAPItemUI>().itemReference.productName);
                    // Analytics, balloon checks and the confirm sound run as soon as BuyProductID
                    // returns.
                    AnalyticsSystem.Instance.PurchasedIAP(this.GetComponent<IAPItemUI>().itemReference.productName);
                    // FindObjectsOfType returns only active objects, and isActiveAndEnabled also
                    // excludes disabled components.
                    BalloonNotification[] allBalloonNotifs = FindObjectsOfType<BalloonNotification>();
                    foreach (BalloonNotification b in allBalloonNotifs)
                    {
                        if (b.isActiveAndEnabled)
                        {
                            b.Check();
                        }
                    }
                            UIAudioLibrary.PlayConfirm();
                    break;
                case UnlockableItemType.TableReset:
                        // Requires a RevivePopup on this object: it clears the table, then closes
                        // that popup's modal. An unpaid reset opens its own insufficient-funds
                        // popup, not the coin popup.
                        if (PlayerInfo.Instance.Pay(tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice()))
                        {
                        if (GetComponent<RevivePopup>())
                        {
                            Debug.Log("Object there");
                        }
                        GetComponent<RevivePopup>().ClearTableReviveOkay();
                        AnalyticsSystem.usedFreeReset = true;
                            UIAudioLibrary.PlayConfirm();
                            GetComponent<RevivePopup>().popupModal.Close();
                        }
                        else
                        {
                        PopupSystem.Instance.Open(Popups.InGameTableResetInsufficient);
                        }
                    break;
                // Starts the purchase only; no sound or analytics here.
                case UnlockableItemType.RemoveAds:
                    if (!IAPHandler.Instance)
                    {
                        return;
                    }
                    IAPHandler.Instance.BuyProductID(this.GetComponent<IAPItemUI>().itemReference.productName);
                    break;
            }
    }

    /// <summary>
    /// TableReset has no case here, so equipping it does nothing.
    /// </summary>
    public void OnEquip()
    {
            switch (buyType)
            {
                case UnlockableItemType.BreadSet:
                    // The unlock check uses the item's own index field, while the ID stored below
                    // is its position in the list.
                    if (PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.BreadSet, AssetList.Instance.breadSet[index].index))
                    {
                        PlayerInfo.Instance.BreadSetID = index;
                        // The equipped set is recorded by list position, but the buns are loaded
                        // by the set's bunsID.
                        AssetList.Instance.EquipBreadSet(AssetList.Instance.breadSet[index].bunsID);

                        AssetList.Instance.UserLoadBreadset();
                        // Refreshes the panel still flagged as equipped and the panel matching the
                        // new ID, so the old one turns off and the new one turns on; a single
                        // panel can be refreshed twice.
                        BreadSetUI[] allBreadSet = FindObjectsOfType<BreadSetUI>();
                        foreach (BreadSetUI b in allBreadSet)
                        {
                            if (b.isEquipped)
                            {
                                b.UpdatePanel();
                                
                            }
                            if (b.index == PlayerInfo.Instance.BreadSetID)
                            {
                                b.UpdatePanel();
                            }
                        }
                        UIAudioLibrary.PlayConfirm();
                    }
                    else
                    {
                        // A locked set opens the confirmation dialog instead of being bought
                        // silently.
                        Buy(true);
                    }
                    break;

                case UnlockableItemType.Avatar:
                    if (PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, AssetList.Instance.avatar[index].index))
                    {
                        // Mirrors the bread set path: the avatar is stored by list position and
                        // passed by that same index.
                        PlayerInfo.Instance.PlayerCharacter = index;

                        AssetList.Instance.EquipAvatar(index);

                        AssetList.Instance.UserLoadCharacters();

                        AvatarUI[] allAvatarUIs = FindObjectsOfType<AvatarUI>();
                        foreach (AvatarUI a in allAvatarUIs)
                        {
                            if (a.isEquipped)
                            {
                                a.UpdatePanel();
                            }
                            if (a.index == PlayerInfo.Instance.PlayerCharacter)
                            {
                                a.UpdatePanel();
                            }
                        }
                            UIAudioLibrary.PlayConfirm();
                    }
                    else
                    {
                        Buy(true);
                    }
                    break;

                // For these types equipping means buying, so a tap charges at once without
                // confirmation.
                case UnlockableItemType.Upgrade:
                    Buy(false);
                    break;
                                        case UnlockableItemType.Energy:
                        Buy(false);
                    break;
                case UnlockableItemType.Mission:
                    Buy(false);
                    break;
                case UnlockableItemType.Coin:
                    Buy(false);
                    break;
                
                case UnlockableItemType.RemoveAds:
                    Buy(false);
                    break;
            }
    }
}
