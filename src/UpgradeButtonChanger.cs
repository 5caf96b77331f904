/*
 * On enable, pushes its menu number and mission-window flag into the shared setter, so the last
 * enabled changer decides.
 */
using UnityEngine;

public class UpgradeButtonChanger : MonoBehaviour {

    public UpgradeButtonSetter upgradeButton;
    public int menuNumber;

    public bool showMissionWindow;

    void OnEnable()
    {
        upgradeButton.menuNumber = menuNumber;
        upgradeButton.showMissionWindow = showMissionWindow;
    }
}
