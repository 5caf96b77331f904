/*
 * Chooses which end screen to show after a puzzle game and which reminder popups follow it. On
 * enable it finds the scene's instance, renames it and opens. A pending slot-machine reward takes
 * priority; otherwise the win or lose screen is shown once, depending on the rolling-pin game-over
 * state. Close hides the banner ad and, at mission 4 or from mission 15 on, opens a one-time
 * reminder popup tracked by a PlayerPrefs flag.
 */
using UnityEngine;
using Random=UnityEngine.Random;

public class EndscreenEnable : MonoBehaviour 
{
	
    private static EndscreenEnable instance;
    public static int endscreenCount = 2;
	
    public static bool isLose;
    public static bool rewardSlotMachine = false;
    private static bool hasShownUpgradeReminder;
	public GameObject endscreenWin;
	public GameObject endscreenLose;
	
	bool endscreenShown;
	bool goToUpgradeButtonPressed;

	protected EndscreenEnable()
	{
	}
	
    //Properties

    public static EndscreenEnable Instance
    {
        get
        {
            // Found lazily with FindObjectOfType on first access and cached in the static field.
            if (instance == null)
            {
                instance = FindObjectOfType<EndscreenEnable>();
                instance.gameObject.name = "[Endscreen System]";
            }

            return instance;
        }
    }
	
	void OnEnable()
	{
        if (instance == null)
        {
            instance = FindObjectOfType<EndscreenEnable>();
            instance.gameObject.name = "[Endscreen System]";
        }
        Open();
	}

    public void ReturnToEndscreen()
    {
        if (EngineGameOverPuzzleBonusRollingPin.gameState == GameOverState.Win)
         {
				endscreenWin.SetActive (true);
			} else {
				endscreenLose.SetActive (true);	
			}
    }

	public void Open()
	{
		// The slot-machine popup consumes the flag and returns, so no win or lose screen is shown
		// during this enable.
		if (rewardSlotMachine == true) 
		{
			PopupSystem.Instance.Open(Popups.SlotMachine);
            rewardSlotMachine = false;
			return;
		}
		
		// endscreenShown belongs to the instance and is not reset here, so enabling the same
		// object again does not reopen the screen. ReturnToEndscreen reopens it without this
		// check.
		if (EngineGameOverPuzzleBonusRollingPin.gameJustEnded && !endscreenShown) {
			if (EngineGameOverPuzzleBonusRollingPin.gameState == GameOverState.Win) {
				endscreenWin.SetActive (true);	
			} else {
				endscreenLose.SetActive (true);	
			}
			endscreenShown = true;
		}
	}
	
	public void GoToUpgradePressed()
	{
		goToUpgradeButtonPressed = true;
	}

	public void Close()
	{

        AdsSystem.Instance.ForceHideBanner();
		
        //HELP PLAYER UPGRADE THROW IF MISSION
        if (PlayerInfo.Instance.PlayerCurrentMission == 4)
		{

			
            // The key is created as 0 on first use and set to 1 when the popup opens, so the
            // reminder appears only once per saved data; the hearts reminder below follows the
            // same pattern.
            if (PlayerPrefs.HasKey("StorePopup") == false)
            {
                PlayerPrefs.SetInt("StorePopup", 0);
            }

            if (PlayerPrefs.GetInt("StorePopup") == 0)
			{
                PlayerPrefs.SetInt("StorePopup", 1);
				PopupSystem.Instance.Open(Popups.UpgradesReminder);
			}

		}

        if (PlayerInfo.Instance.PlayerCurrentMission >= 15)
        {
            if (PlayerPrefs.HasKey("HeartsReminder") == false)
            {
                PlayerPrefs.SetInt("HeartsReminder", 0);
            }

            if (PlayerPrefs.GetInt("HeartsReminder") == 0)
            {
                PlayerPrefs.SetInt("HeartsReminder", 1);
                PopupSystem.Instance.Open(Popups.HeartsReminder);
            }
        }
	}
}
