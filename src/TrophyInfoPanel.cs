/*
 * Shows one trophy's name, picture and description when UpdatePanel is called, for example from a
 * clicked trophy entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyInfoPanel : MonoBehaviour {

    

    public Text customerName;
    public Text customerDescription;
    public Image customerImage;

    int customerIndex;

    public void UpdatePanel(Trophy customerData)
    {
        customerIndex = customerData.index;

        customerName.text = customerData.defaultCustomerName;
        customerImage.sprite = customerData.image;
        customerDescription.text = customerData.description;

    }

}
