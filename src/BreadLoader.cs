/*
 * Builds one store slot per Bread under Resources/Breads, each holding a bun, then moves the
 * player's equipped buns into the BreadSetChecker slots. Awake creates slots and buns once.
 * OnEnable re-arms equipBuns so the next Update runs EquipBun, which empties the equip slots,
 * refills them from PlayerInfo's bread set and then disarms itself. The first enabled instance is
 * kept in bunsLoader.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreadLoader : MonoBehaviour {
	public static BreadLoader bunsLoader;
	public RectTransform bunHolder;
	public GameObject slot;
	public GameObject slotNS;
	public GameObject bun;

	private bool initialized;
	public bool equipBuns = true;
	public BreadSetChecker breadSetChecker;
	GameObject[] list;
	GameObject slotTemp;
	GameObject bunTemp;
	// Use this for initialization
	void OnEnable () {


		if (bunsLoader == null) {
			bunsLoader = this;
		}
		equipBuns = true;
		}
	void Awake(){
		Bread[] breads = Resources.LoadAll<Bread> ("Breads");
		list = new GameObject[breads.Length];
		for (int i = 0; i < breads.Length; i++) {
			slotTemp = Instantiate (breads [i].isBought ? slot : slotNS);
			slotTemp.transform.SetParent (bunHolder.transform);
			slotTemp.GetComponent<BreadUIContainer> ().data = breads [i];
			slotTemp.GetComponent<BreadUIContainer> ().LoadData ();
			bunTemp = Instantiate (bun);
			bunTemp.transform.SetParent (slotTemp.transform);
			bunTemp.GetComponent<BreadUI> ().data = breads [i];
			bunTemp.GetComponent<BreadUI> ().startParent = slotTemp.transform;
			bunTemp.GetComponent<BreadUI> ().LoadData ();
			list [i] = slotTemp;
		}
	}
	void Update () {
		EquipBun ();
	}
	
	public void RemoveBuns()
	{
		for (int j = 0; j < breadSetChecker.slot.Length; j++){
			if (breadSetChecker.slot[j].transform.childCount > 0) {
				// Any bun sitting in an equip slot gets ResetPosition before the slots are
				// refilled.
				breadSetChecker.slot[j].transform.GetChild (0).GetComponent<BreadUI> ().ResetPosition();
			}
		}
	}

	public void EquipBun () {
		if (!equipBuns)
			return;
		int[] equippedBuns = PlayerInfo.Instance.BreadSetArray;
		RemoveBuns ();
		for (int j = 0; j < breadSetChecker.slot.Length; j++){
			for (int i =0; i < list.Length  ; i++){
				// Only store slots with two or more children are searched; the bun is found by the
				// name Unity gives a clone of a prefab named BreadStore.
				if(list[i].transform.childCount >= 2){
					Transform bunTemp = list[i].transform.FindChild ("BreadStore(Clone)");
					// equippedBuns[j] is the bread index wanted in equip slot j; the matching bun
					// is flagged as slotted and bought and moved there.
					if (bunTemp.GetComponent<BreadUI> ().data.index == equippedBuns [j]) {
						bunTemp.GetComponent<BreadUI> ().onSlot = true;
						bunTemp.GetComponent<BreadUI> ().onSlotPreviously = true;
						bunTemp.GetComponent<BreadUI> ().isBought = true;
						bunTemp.SetParent (breadSetChecker.slot [j].transform);
						breadSetChecker.slot[j].transform.FindChild ("BreadStore(Clone)").GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					}
				}
			}
		}
		equipBuns = false;
	}
}
