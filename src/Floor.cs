/*
 * Plain data for one floor item: index, name, sprite, and bought and equipped flags.
 */
using UnityEngine;

public class Floor : MonoBehaviour {
	public int index;
	public string itemname;
	public Sprite image;
	public bool isBought;
	public bool isEquipped;
}
