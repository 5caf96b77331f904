/*
 * On the first enable only, builds one UI entry under skillHolder for each buyable upgrade in
 * puzzleUpgradeSystem. The skillUI prefabs are used in turn, and each entry is given this loader
 * and its upgrade index before it loads its data.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillLoader : MonoBehaviour {

	public RectTransform skillHolder;
	public GameObject[] skillUI;

	public bool initialized;
    public Text skillPoints;
    public Text skillPointsText;

	public PuzzleUpgradeSystem puzzleUpgradeSystem;

	void OnEnable()
	{
		Debug.Log("Init");
		if (!initialized) {

			int skillIndex = 0;

			Upgrade[] upgrades = puzzleUpgradeSystem.upgrades;
			for (int index = 0; index < upgrades.Length; index++) {
				Upgrade u = upgrades [index];
				// A skipped upgrade does not advance skillIndex, so prefab choice follows the
				// count of buyable upgrades. Example: with two prefabs and buyable upgrades 0, 3
				// and 4, the prefabs used are 0, 1, 0.
				if (!u.playerUpgrade.buyable)
					continue;

				GameObject thisUI = Instantiate (skillUI [skillIndex]);

				thisUI.GetComponent<UpgradeUI> ().skillLoader = this;
				// This is the position in the full upgrades array, not among buyable entries only.
				thisUI.GetComponent<UpgradeUI> ().index = index;
				thisUI.transform.SetParent(this.skillHolder.transform);
				thisUI.GetComponent<UpgradeUI>().LoadData();

				// SetParent keeps the world transform by default, so scale, rotation and position
				// are reset to sit cleanly in the holder.
				thisUI.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
				thisUI.GetComponent<RectTransform> ().rotation = Quaternion.identity;
				thisUI.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0,0);

				skillIndex++;
				if (skillIndex >= skillUI.Length) {
					skillIndex = 0;
				}
			}
			initialized = true;
		}

	}

}
