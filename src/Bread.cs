/*
 * Holds one bread's index, name, sprite and bought flag, plus a darkened flag read and set through
 * methods.
 */
using UnityEngine;
 
public class Bread : MonoBehaviour {
    public int index;
    public string itemname;
    public Sprite image;
    

	public bool isBought;
	private bool hasDarkened;
    public bool GetDarkened()
    {
        return hasDarkened;
    }

    public void SetDarkened(bool val)
    {
        hasDarkened = val;
    }
}
