/*
 * Shows one trophy entry; unlocked entries open the info panel on click, locked ones show "???"
 * with the picture tinted black.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyUI : MonoBehaviour {

    public Trophy data;
    public Text trophyName;
    public Image image;

    public TrophyInfoPanel trophyInfoPanel;

    bool isUnlocked;

    public void LoadData()
    {
        trophyName.text = data.defaultCustomerName;
        image.sprite = data.image;

        isUnlocked = data.isUnlocked;
        if(isUnlocked)
        {
            // Only unlocked entries with a Button get the click listener, so locked ones cannot
            // open the panel.
            if (gameObject.GetComponent<Button>())
                gameObject.GetComponent<Button>().onClick.AddListener(OpenCharacterInfo);
        }
        else
        {
            trophyName.text = "???";
			image.color = new Color(0,0,0);
        }
    }

    public void OpenCharacterInfo()
    {
        trophyInfoPanel.UpdatePanel(data);
        trophyInfoPanel.gameObject.SetActive(true);

    }
    
}
