/*
 * Counts items the player can afford but has not unlocked (bread sets, characters and upgrades)
 * and writes each count into badge Text fields. A badge's parent is shown when its count is above
 * zero and hidden otherwise. Check runs on enable and can be called again to refresh. A group is
 * skipped when its Text array is empty, and the combined group shows the sum of all three.
 */
using UnityEngine;
using UnityEngine.UI;
public class BalloonNotification : MonoBehaviour {
	
	void OnEnable(){
		Check ();
	}

	public void Check(){
		//Combine All
		if (notifAll.Length > 0) {
			// For instance 2 bread sets, 1 character and 0 upgrades give 3; each counter runs
			// again below for its own group.
			int i = GetBuyableBreadSet() + GetBuyableCharacters() + GetBuyableUpgrades();
			if (i > 0) {
				foreach (Text txts in notifAll)
				{
					txts.transform.parent.gameObject.SetActive (true);
					txts.text = i.ToString ();
				}
			} else {
				foreach (Text txts in notifAll)
				{
					txts.transform.parent.gameObject.SetActive (false);
				}
			}
		}

		//BreadSet
		if (notifBreadsets.Length > 0) {
			int i = GetBuyableBreadSet();
			if (i > 0) {
				foreach (Text txts in notifBreadsets)
				{
					txts.transform.parent.gameObject.SetActive (true);
					txts.text = i.ToString ();
				}
			} else {
				foreach (Text txts in notifBreadsets)
				{
					txts.transform.parent.gameObject.SetActive (false);
				}
			}
		}
		//Characters
		if (notifCharacters.Length > 0) {
			int i = GetBuyableCharacters ();
			if (i > 0) {
				foreach (Text txts in notifCharacters)
				{
					txts.transform.parent.gameObject.SetActive (true);
					txts.text = i.ToString ();
				}
			} else {
				foreach (Text txts in notifCharacters)
				{
					txts.transform.parent.gameObject.SetActive (false);
				}
			}
		}
		//Upgrades
		if (notifUpgrades.Length > 0) {
			int i = GetBuyableUpgrades ();
			if (i > 0) {
				foreach (Text txts in notifUpgrades)
				{
					txts.transform.parent.gameObject.SetActive (true);
					txts.text = i.ToString ();
				}
			} else {
				foreach (Text txts in notifUpgrades)
				{
					txts.transform.parent.gameObject.SetActive (false);
				}
			}
		}
	}

	int GetBuyableBreadSet()
	{
		int totalBuyable = 0;
		foreach (BreadSet bS in AssetList.Instance.breadSet) {
			if (!PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.BreadSet, bS.index) &&  PlayerInfo.Instance.PlayerBreadCurrency >= bS.price) {
				totalBuyable++;
			}
		}
		return totalBuyable;
	}

	int GetBuyableCharacters()
	{
		// Loads every asset under Resources/Characters on each call and casts it to GameObject, so
		// that folder must hold only objects with an Avatar component.
		Object[] avatars = Resources.LoadAll ("Characters");
		int totalBuyable = 0;
		for (int i = 0; i < avatars.Length; i++)
		{
			Avatar avatar = ((GameObject)avatars [i]).GetComponent<Avatar> ();
			if (!PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, avatar.index) && PlayerInfo.Instance.PlayerBreadCurrency >= avatar.price) {
				totalBuyable++;
			}
		}
		return totalBuyable;
	}

	int GetBuyableUpgrades()
	{
		int totalBuyable = 0;
		foreach (Upgrade upgrade in puzzleUpgradeSystem.upgrades) {
			if (upgrade.playerUpgrade.buyable) {
				// Writes the saved level back into the shared Upgrade object, with 0 when no
				// Skill_ key exists.
				upgrade.level = 0;
				if (PlayerPrefs.HasKey ("Skill_" + upgrade.name)) {
					upgrade.level = PlayerPrefs.GetInt ("Skill_" + upgrade.name);
				}
				// Buyable when at least one level remains below the max and prices[level] is
				// affordable; at level 3 of max 5, prices[3] is checked.
				if (upgrade.playerUpgrade.GetMaxLevel () - upgrade.level >= 1 && PlayerInfo.Instance.PlayerBreadCurrency >= upgrade.playerUpgrade.prices [upgrade.level]) {
					totalBuyable++;
				}
			}
		}
		return totalBuyable;
	}

    public PuzzleUpgradeSystem puzzleUpgradeSystem;
    public Text[] notifAll;
	public Text[] notifBreadsets;
	public Text[] notifCharacters;
	public Text[] notifUpgrades;
}
