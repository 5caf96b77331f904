/*
 * Each frame enables the save button only when every equip slot has a child, recording each slot's
 * Slot index into slotBuns; otherwise the static full flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreadSetChecker : MonoBehaviour {
	public GameObject[] slot;
	public Button saveButton;
    int[] slotBuns = new int[6];
    public static bool full = false;
	void Update () {
		IsBreadSetComplete ();
	}

	public void IsBreadSetComplete(){
        for (int i = 0; i < slot.Length; ++i)
        {
            if(slot[i].transform.childCount <= 0)
            {
                full = false;
                saveButton.interactable = false;
                return;
            }
            slotBuns[i] = slot[i].transform.GetComponent<Slot>().index;
        }
        full = true;
		saveButton.interactable = true;
	}
    public void SaveBreadSet()
    {
        IsBreadSetComplete();
        // Re-checked first so slotBuns holds the current slot indexes before being stored.
        PlayerInfo.Instance.BreadSetArray = slotBuns;

    }
}
