/*
 * Fills a shop or versus panel from an Avatar and keeps its buttons in step with PlayerInfo's
 * unlock state and currency. UpdatePanel copies the name, description, price and sprite, greying
 * the image of locked avatars outside versus games, then calls ChangeButtonStatus. That method
 * switches between the equip and price displays, shows the toggle for the current character, and
 * refreshes purchase balloons on the active panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AvatarInfoPanel : MonoBehaviour {

    public Material defaultMaterial;
    public Material grayscaleMaterial;

    public AvatarUI avatarUI;

    public Text avatarName;
    public Text avatarCopyName;
    public Text avatarDescription;
    public Text avatarLevel;
    public Image avatarImage;
    public Image avatarCopyImage;
    public Slider avatarSlider;
    public Button buyButton;
    public GameObject equipDisplay;
    public GameObject priceDisplay;
    public Text price;
    public int priceInt;

    public GameObject toggle;

    public bool VersusGame;

    private int index;
    private bool isBought;

    public bool loadFromPrefab = false;
    [Range(0,2)]
    public int playerNo = 0;

    public GameObject notifCanBeBought;

    void OnEnable() {
        // With loadFromPrefab set, playerNo picks the source: 0 is the first avatar in AssetList,
        // and 1 and 2 are the two versus characters.
        if (loadFromPrefab) {
            switch (playerNo) {
                case 0:
                    UpdatePanel(AssetList.Instance.avatar[0]);
                    break;
                case 1:
                    UpdatePanel(AssetList.Instance.VersusUserCharacter_1);
                    break;
                case 2:
                    UpdatePanel(AssetList.Instance.VersusUserCharacter_2);
                    break;
            }
        }
        // The balloon check waits for the end of the frame, after this frame's Update calls have
        // run.
        StartCoroutine(UpdateBalloonNotificationCoroutine());
    }

    IEnumerator UpdateBalloonNotificationCoroutine() {
        yield return new WaitForEndOfFrame();
        UpdateBalloonNotification();
    }

    /// <summary>
    /// Needs index from UpdatePanel first. It reads the unlock state again, so it reflects
    /// purchases made after the panel was filled.
    /// </summary>
    public void ChangeButtonStatus() {

        isBought = PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, index);

        if (isBought) {
            if (equipDisplay) {
                equipDisplay.SetActive(true);
            }
            if (priceDisplay) {
                priceDisplay.SetActive(false);
            }
        }
        else {
            if (equipDisplay) {
                equipDisplay.SetActive(false);
            }
            if (priceDisplay) {
                priceDisplay.SetActive(true);
            }
        }

        if (toggle) {
            if (PlayerInfo.Instance.PlayerCharacter == index) {
                toggle.SetActive(true);
            }
            else {
                toggle.SetActive(false);
            }
        }

        // A locked avatar refreshes the balloons of all active panels, not only this one; a bought
        // avatar just hides its own balloon.
        if (notifCanBeBought) {
            if (!isBought) {
                CheckBalloonNotification();
            }
            else {
                notifCanBeBought.SetActive(false);
            }
        }
    }

    private void UpdateBalloonNotification() {
        // Inactive panels keep their current balloon state.
        if (!gameObject.activeSelf) { return; }
        if (isBought) {
            if (notifCanBeBought) {
                notifCanBeBought.SetActive(false);
            }
            return;
        }
        if (notifCanBeBought) {
            // Compares the currency with the price in avatarUI's data, not with priceInt.
            if (PlayerInfo.Instance.PlayerBreadCurrency >= avatarUI.data.price) {
                notifCanBeBought.SetActive(true);
            }
            else {
                notifCanBeBought.SetActive(false);
            }
        }
    }

    private void CheckBalloonNotification() {
        // FindObjectsOfType returns only active objects, so hidden panels are skipped here.
        AvatarInfoPanel[] avatarInfoPanels = FindObjectsOfType<AvatarInfoPanel>();
        foreach (AvatarInfoPanel avatarInfoPanel in avatarInfoPanels) {
            avatarInfoPanel.UpdateBalloonNotification();
        }
    }

    public bool IsAvatarBought() {
        return PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, index);
    }

    //  Load avatar information
    public void UpdatePanel(Avatar avatarData) {

        index = avatarData.index;

        isBought = PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, index);

        priceInt = avatarData.price;
        if (price) {
            // N0 adds group separators and no decimals; for example, 2000 shows as 2,000 in an
            // English culture.
            price.text = string.Format("{0:N0}", avatarData.price);
        }
        if (avatarName) {
            avatarName.text = avatarData.itemname.ToUpper();
        }
        if (avatarCopyName) {
            avatarCopyName.text = avatarData.itemname.ToUpper();
        }
        if (avatarDescription) {
            avatarDescription.text = avatarData.GetDescription();
        }
        if (avatarImage) {
            avatarImage.sprite = avatarData.image;
            // Versus panels always use the default material; elsewhere, locked avatars are drawn
            // in greyscale.
            if (VersusGame) {
                avatarImage.material = defaultMaterial;
            }
            else {
                if (!isBought) {
                    avatarImage.material = grayscaleMaterial;
                }
                else {
                    avatarImage.material = defaultMaterial;
                }
            }
        }
        if (avatarCopyImage) {
            avatarCopyImage.sprite = avatarData.image;
        }

        ChangeButtonStatus();
    }

    /// <summary>
    /// Returns the index from the last UpdatePanel call, whether or not that avatar is equipped.
    /// </summary>
    public int ReturnEquippedAvatarId() {
        return index;
    }
}
