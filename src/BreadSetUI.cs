/*
 * Shows one bread set entry: name, preview, price, extra upgrade text, an equipped toggle, and
 * either an equip or a price display depending on whether the set is unlocked. LoadData copies
 * data and refreshes, and UpdatePanel re-reads PlayerInfo and ends in ChangeButtonStatus. For a
 * locked set, the can-be-bought badge is shown when bread currency covers the price. A change on
 * one locked entry refreshes the badges of all active entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BreadSetUI : MonoBehaviour {
	bool init;
	public BreadSet data;
	public Text itemNameText;
	public Image preview;
	public GameObject toggle;

	public int index;
	public bool isEquipped;
	bool isUnlocked;

    public GameObject equipDisplay;
    public GameObject priceDisplay;
	public GameObject notifCanBeBought;
	public Text extraText;
	public Text price;

	public Material defaultMaterial;
	public Material grayscaleMaterial;

	void OnEnable(){
		if (init) {
			UpdatePanel ();
		}
		// Delays the badge check until the end of the frame, after this enable has finished.
		StartCoroutine (UpdateBalloonNotificationCoroutine());
	}
	IEnumerator UpdateBalloonNotificationCoroutine(){
		yield return new WaitForEndOfFrame ();
		UpdateBalloonNotification ();
	}
	public void LoadData()
	{

		index = data.index;

		if (itemNameText) {
		itemNameText.text = data.setName;
		}

		if (PlayerInfo.Instance.BreadSetID == index) {
			isEquipped = true;
		} else {
			isEquipped = false;
		}

		if (PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.BreadSet, index)) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}
		// Reads the preview from AssetList by index, so the set's index must match its position
		// there.
		preview.sprite = AssetList.Instance.breadSet [index].preview2;

		if(isUnlocked && gameObject.GetComponent<Button>())gameObject.GetComponent<Button>().onClick.AddListener(UpdatePanel);
		UpdatePanel ();
		init = true;
	}
	public void UpdatePanel()
	{
		if(!data)return;
		if (PlayerInfo.Instance.BreadSetID == index) {
			isEquipped = true;
		} else {
			isEquipped = false;
		}
		if (PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.BreadSet, index)) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}

		if (toggle) {
			if (PlayerInfo.Instance.BreadSetID == index) {
				toggle.SetActive (true);
			} else {
				toggle.SetActive (false);
			}
        }
		if (price) {
			// N0 adds group separators and no decimals, so 1000 shows as 1,000 under an English
			// culture.
			price.text = string.Format("{0:N0}",data.price);
		}
		if (itemNameText) {
		itemNameText.text = data.setName;
		}
		if (extraText) {
			extraText.text = data.GetUpgrade ();
		}
		if (!isUnlocked) {			
			preview.material = grayscaleMaterial;
		}else{
			preview.material = defaultMaterial;
		}
		ChangeButtonStatus ();
	}
    public void ChangeButtonStatus()
    {
		// Re-queried here because this public method can run without UpdatePanel.
		isUnlocked = PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.BreadSet, index);

        if (isUnlocked)
        {
            if (equipDisplay)
            {
                equipDisplay.SetActive(true);
            }
            if (priceDisplay)
            {
                priceDisplay.SetActive(false);
            }
        }
        else
        {
            if (equipDisplay)
            {
                equipDisplay.SetActive(false);
            }
            if (priceDisplay)
            {
                priceDisplay.SetActive(true);
            }
        }

		if (toggle) {
			if (PlayerInfo.Instance.BreadSetID == index) {
				toggle.gameObject.SetActive (true);
			} else {
				toggle.gameObject.SetActive (false);
			}
        }
		if (notifCanBeBought) {
			if (!isUnlocked) {
				CheckBalloonNotification ();
			} else {
				notifCanBeBought.SetActive (false);
			}
		}
    }

	private void UpdateBalloonNotification()
	{
		if (!gameObject.activeSelf) {
			return;
		}
		if (isUnlocked) {
			notifCanBeBought.SetActive (false);
			return;
		}

		// With 1200 currency and price 1000 the badge shows; with 900 it hides.
		if (PlayerInfo.Instance.PlayerBreadCurrency >= data.price) {
			notifCanBeBought.SetActive (true);
		} else {
			notifCanBeBought.SetActive (false);
		}
	}

	private void CheckBalloonNotification()
	{
		// FindObjectsOfType returns only active objects, and each entry's own check also returns
		// when inactive.
		BreadSetUI[] breadUI = FindObjectsOfType<BreadSetUI>();
		foreach (BreadSetUI bUI in breadUI) {
			bUI.UpdateBalloonNotification ();
		}
	}


}
