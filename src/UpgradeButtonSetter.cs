/*
 * On click, optionally opens the mission set window, then switches the menu panel to the stored
 * menu number.
 */
using UnityEngine;

public class UpgradeButtonSetter : MonoBehaviour
{
    public MenuPanel menuPanel;
    public int menuNumber;

    public bool showMissionWindow;

    public bool doNotShowMissionWindow;


    public void Click()
    {
        if (showMissionWindow)
        {
            MissionSetUI.Instance.Open();
        }

		menuPanel.ChangeMenuNumber(menuNumber);
    }

}
