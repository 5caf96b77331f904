/*
 * Shows one table's name, picture and purchase status, and keeps the status text current every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class TableUI : MonoBehaviour {

    public Table table;
    public Text name;
    public Image image;

    public Text status;
    public Image panel;
    public Toggle toggle;

    public void Awake()
    {
		name.text = table.itemname;
		image.sprite = table.image;
		if(table.isEquipped)
		{
			toggle.isOn = true;
		}
        // Called directly so the status is correct before the first frame.
        Update();
    }

    void Update()
    {
        // The toggle takes priority over the bought flag.
        if (toggle.isOn)
        {
            status.text = "CURRENTLY EQUIPPED";
        }
        else if (table.isBought)
        {
            status.text = "BOUGHT";
        }
        else
        {
            status.text = "BUY FOR 2000";
        }
    }



    
}
