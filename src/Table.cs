/*
 * Holds one table item's index, name, picture and its bought and equipped flags.
 */
using UnityEngine;

public class Table : MonoBehaviour {

    public int index;
    public string itemname;
    public Sprite image;

    public bool isBought;
    public bool isEquipped;
}
