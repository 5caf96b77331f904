using UnityEngine;

public class Trophy : MonoBehaviour {

    public int index;
    public string defaultCustomerName;
    public Sprite image;
    public bool isUnlocked;

	//Special Lines used in UI
	public  string description = "Description yadf";
}
