/*
 * Shows one avatar entry: name, sprite, an equipped toggle shown when PlayerInfo's character
 * equals this index, and a locked look of "???" with a grayscale material. LoadData copies from
 * data and then refreshes. UpdatePanel re-reads PlayerInfo, so calling it after an equip or unlock
 * updates the view, and it also refreshes a linked AvatarInfoPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarUI : MonoBehaviour {
	public Material defaultMaterial;
	public Material grayscaleMaterial;
	bool init;

	public Avatar data;
	public Text avatarName;
	public Image image;
	public GameObject toggle;

	public AvatarInfoPanel avatarInfoPanel;

	public int index;
	public bool isEquipped;
	bool isUnlocked;
	void OnEnable(){
		// Skipped until LoadData has run once.
		if (init) {
			UpdatePanel ();
		}
	}
	public void LoadData()
	{

		index = data.index;

		if (avatarName) {
			avatarName.text = data.itemname;
		}
		if (image) {
			image.sprite = data.image;
		}

		if (PlayerInfo.Instance.PlayerCharacter == index) {
			isEquipped = true;
		} else {
			isEquipped = false;
		}

		if (PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.Avatar, data.index)) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}

		// Only entries unlocked at load get the click listener; one unlocked later gets none until
		// LoadData runs again.
		if(isUnlocked && gameObject.GetComponent<Button>())gameObject.GetComponent<Button>().onClick.AddListener(UpdatePanel);
		UpdatePanel ();
		init = true;
	}
	public void UpdatePanel()
	{
		if(!data)return;
		if (PlayerInfo.Instance.PlayerCharacter == index) {
			isEquipped = true;
		} else {
			isEquipped = false;
		}
		if (PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.Avatar, index)) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}
		if (toggle) {
			if (PlayerInfo.Instance.PlayerCharacter.Equals (index)) {
				toggle.SetActive (true);
			} else {
				toggle.SetActive (false);
			}
		}

		if (isUnlocked) {			
			if (avatarName) {
				avatarName.text = data.itemname;
			}
			if (image) {
				image.material = null;
			}
		} else {
			if (avatarName) {
				avatarName.text = "???";
			}
			if (image) {
				image.material = grayscaleMaterial;
			}
		}

		if (avatarInfoPanel) {
			// Looked up by index, so the avatar's index must match its position in
			// AssetList.Instance.avatar.
			avatarInfoPanel.UpdatePanel (AssetList.Instance.avatar [index]);
			avatarInfoPanel.ChangeButtonStatus ();
		}
	}
		
}
