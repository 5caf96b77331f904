/*
 * Each frame, picks a status icon for one setting. Visuals indexes intImages by the stored level,
 * and Battery shows boolImages[1] when on and boolImages[0] when off. Other settings leave the
 * sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsOverheadStatus : MonoBehaviour {

    public Image thisImage;
    public Sprite[] boolImages = new Sprite[2];
    public Sprite[] intImages;
    public BoolSettings settings;
	
	// Update is called once per frame
	void Update () {
        switch (settings)
        {
            // intImages needs an entry for every level GetVisuals can return; SettingsBool steps
            // it through 0 to 2.
            case BoolSettings.Visuals: thisImage.sprite = intImages[GameSettings.GetVisuals()]; break;
            case BoolSettings.Battery: if (GameSettings.GetBattery()) { thisImage.sprite = boolImages[1]; } else { thisImage.sprite = boolImages[0]; } break;
            default:break;
        }
	}
}
