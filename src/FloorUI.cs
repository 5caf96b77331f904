/*
 * Shows a Floor item's name and image, and each frame rewrites its status text and panel sprite
 * from the bought and equipped flags.
 */
using UnityEngine;
using UnityEngine.UI;


public class FloorUI : MonoBehaviour {
    public Floor floor;
	public Text status;
	public Text name;
	public Image image;
	public Image panel;

	public Sprite equippedState;
	public Sprite notEquippedState;

	public void Awake() {
		name.text = floor.itemname;
		image.sprite = floor.image;
		Update ();
	}

	
	void Update () {
		if (floor.isBought) {
			status.text = "BOUGHT";
		} else {
			status.text = "BUY FOR 2000";
		}

		// Equipped overrides the bought text, so an equipped item reads CURRENTLY EQUIPPED
		// whatever isBought says.
		if (floor.isEquipped) {
			status.text = "CURRENTLY EQUIPPED";
			panel.sprite = equippedState;
		} else {
			panel.sprite = notEquippedState;
		}
	}
}
