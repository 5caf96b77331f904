/*
 * Randomizes the player's bread set or avatar, either at once or as a burst of five picks on a
 * coroutine. The randomizing flag stops bursts from overlapping. Bread picks write a random preset
 * into PlayerInfo, and avatar picks go through AssetList.EquipAvatar.
 */
using UnityEngine;
using System.Collections;

public class AssetRandomizer : MonoBehaviour {
	ArrayList temp;
	public LoadoutPreview preview;
	int[] randomSet;
	int avatarID;

	bool randomizing;

	public void RandomBread(){
		if (!randomizing) {
			StartCoroutine (CoroutineRandom (true, 5));
		}
	}
	public void RandomAvatar(){
		if (!randomizing) {
			StartCoroutine (CoroutineRandom (false, 5));
		}
	}

	/// <summary>
	/// With randomAmount 5 this makes five picks, with a 0.1 s wait between each and none after the
	/// last, so about 0.4 s in all.
	/// </summary>
	IEnumerator CoroutineRandom(bool bread, int randomAmount){
		randomizing = true;
		for (int i = 0; i < randomAmount; i++) {
			if (bread) {
				InstantRandomBread ();
			} else {
				InstantRandomAvatar ();
			}

			if (i + 1 < randomAmount) {
				yield return new WaitForSeconds (0.1f);
			}
		}
		randomizing = false;
	}

	public void InstantRandomBread(){
		bool nomerge = false;

		if (nomerge) {
			temp = new ArrayList ();
			randomSet = new int[6];

			randomSet = PlayerInfo.Instance.BreadSetArray;

			for (int t = 0; t < randomSet.Length; t++) {
				int tmp = randomSet [t];
				int r = Random.Range (t, randomSet.Length);
				randomSet [t] = randomSet [r];
				randomSet [r] = tmp;
			}
			AssetList.Instance.EquipBreadSet (randomSet);
		} else {
			// Integer Random.Range leaves out its upper bound, so rand is always a valid breadSet
			// index. The preset's id and its bun ids are stored together.
			int rand = Random.Range (0, AssetList.Instance.breadSet.Length);
			PlayerInfo.Instance.BreadSetID = rand;
			PlayerInfo.Instance.BreadSetArray = AssetList.Instance.breadSet [rand].bunsID;
		}
	}
	public void InstantRandomAvatar(){
		bool found = false;

		int count = 0;

		foreach(Avatar avatar in AssetList.Instance.avatar){
			if (PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, avatar.index)){
				count++;
				avatarID = avatar.index;
			}
		}

		// When exactly one avatar is unlocked, the loop above has already left its index in
		// avatarID. Otherwise indexes are drawn until one is unlocked and differs from the current
		// character.
		if (count != 1) {
			do {
				int rand = Random.Range (0, AssetList.Instance.avatar.Length);
				if (PlayerInfo.Instance.CheckIfUnlocked (UnlockableItemType.Avatar, rand) && rand != PlayerInfo.Instance.PlayerCharacter) {
					avatarID = rand;
					found = true;
				}
			} while (!found);
		}
		AssetList.Instance.EquipAvatar (avatarID);
	}
}
