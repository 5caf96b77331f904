/*
 * Labels a settings control and picks its icon, either from a toggle's on or off state or from a
 * settings value used as an array index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSettings : MonoBehaviour {

    public Toggle toggle;
    public Text toggleText;

    public string prefix;
    public string suffix;

    public string isTrue;
    public string isFalse;


    public string[] texts;

    public Sprite[] sprites;
    public Image image;

    void Awake() {
        UpdateText();
    }

    public void UpdateText()
    {
        if (gameObject.GetComponent<Toggle>())
        {
            // With prefix "Sound", isTrue "ON" and an empty suffix this gives "Sound ON "
            // including the trailing space.
            toggleText.text = prefix + " " + (toggle.isOn ? isTrue : isFalse) + " " + suffix;
            image.sprite = sprites[toggle.isOn?1:0];
        }
        else if (gameObject.GetComponent<Button>() && gameObject.GetComponent<SettingsBool>())
        {
            // texts and sprites need an entry for every value GetSettingsInt can return.
            toggleText.text = prefix + " " + texts[gameObject.GetComponent<SettingsBool>().GetSettingsInt()];
            image.sprite = sprites[gameObject.GetComponent<SettingsBool>().GetSettingsInt()];
        }
    }

}
