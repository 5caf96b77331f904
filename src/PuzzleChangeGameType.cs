/*
 * Starts a game from a menu button: it checks whether the player has enough lives, then switches
 * to the scene for the configured game type. ChangeGame and ReplayGame run the same checks but
 * read the mission set from different UI singletons. FreeReplay skips the checks entirely. All
 * three paths end in PlayGame, which counts the play and calls LoadScene. LoadScene sets static
 * flags that the next scene reads, then changes scene through the switch animation when one
 * exists, or loads it directly otherwise.
 */
using UnityEngine;

public class PuzzleChangeGameType : MonoBehaviour {

	public PuzzleGameType gameType;
    public bool VSComputer;
    public bool playNextMission;

    /// <summary>
    /// Lives needed to start. It is passed to CanPlay as a check only; nothing here spends lives.
    /// </summary>
    int lifeRequirement = 1;

    public void ChangeGame()
    {
        // Tutorial sets can bypass the lives check. The "HeartsReminder" pref is created as 0 when
        // absent, and 0 means play without checking lives; any other value falls through to the
        // normal check.
        if (MissionSetUI.Instance.missionSet.isTutorial)
        {
            if (!PlayerPrefs.HasKey("HeartsReminder"))
            {
                PlayerPrefs.SetInt("HeartsReminder",  0);
            }
            if (PlayerPrefs.GetInt("HeartsReminder")== 0)
            {
                PlayGame();
                return;
            }
        }
        if (PlayerInfo.Instance.CanPlay(lifeRequirement))
        {
            PlayGame();
        }
        else
        {
            PopupSystem.Instance.Open(Popups.LivesPopup);
        }
    }

    /// <summary>
    /// Starts the game with no tutorial or lives check at all.
    /// </summary>
    public void FreeReplay()
    {
        PlayGame();
    }

    /// <summary>
    /// Same flow as ChangeGame, but reads the tutorial flag from MissionWindow instead of
    /// MissionSetUI, so it is used where that window owns the current set.
    /// </summary>
    public void ReplayGame()
    {
        Debug.Log("missinset"+ MissionWindow.Instance.missionSet);
        if (MissionWindow.Instance.missionSet.isTutorial)
        {
            if (!PlayerPrefs.HasKey("HeartsReminder"))
            {
                PlayerPrefs.SetInt("HeartsReminder",  0);
            }
            if (PlayerPrefs.GetInt("HeartsReminder")== 0)
            {
                PlayGame();
                return;
            }
        }
        if (PlayerInfo.Instance.CanPlay(lifeRequirement))
        {
            PlayGame();
        }
        else
        {
            PopupSystem.Instance.Open(Popups.LivesPopup);
        }
    }

    void PlayGame()
    {
        AnalyticsSystem._totalPlays++;
        LoadScene();
    }

    void LoadScene()
    {
        // Resets time scale in case a pause left it at zero, which would freeze the next scene's
        // animations.
        Time.timeScale = 1;
        // Static, so the value survives the scene load and the engine in the new scene reads it.
        PuzzlerEngine.VSComputer = VSComputer;
        if (gameType == PuzzleGameType.Time)
        {
            if (SceneSwitchAnimation.Instance != null)
            {
                SceneSwitchAnimation.Instance.ChangeScene("Main", 1);
            }
            else
            {
                Application.LoadLevel("Main");
            }
        }
        else if (gameType == PuzzleGameType.EndlessLift)
        {
            MissionSystem.testMode = false;
            MissionSystem.endlessMission = false;
            // Advances to the next mission only if the current one has at least one star. With
            // zero stars the same mission is replayed.
            if (playNextMission)
            {
                if (PlayerInfo.Instance.GetStarsAchievedOnMission(PlayerInfo.Instance.PlayerCurrentMission)>=1)
                {
                    PlayerInfo.Instance.PlayerCurrentMission++;
                }
            }
            if (SceneSwitchAnimation.Instance != null)
            {
                SceneSwitchAnimation.Instance.ChangeScene("Lift", 2);
            }
            else
            {
                Application.LoadLevel("Lift");
            }
        }
        else if (gameType == PuzzleGameType.Tutorial)
        {
            if (SceneSwitchAnimation.Instance != null)
            {
                SceneSwitchAnimation.Instance.ChangeScene("Tutorial", 1);
            }
            else
            {
                Application.LoadLevel("Tutorial");
            }
        }
        else
        {
            // Every game type not handled above, including Mission, goes to the "VS" scene. This
            // flag is cleared first so that scene does not treat the game as already finished.
            EngineGameOverPuzzleBonusRollingPin.gameJustEnded = false;
            if (SceneSwitchAnimation.Instance != null)
            {
                SceneSwitchAnimation.Instance.ChangeScene("VS", 1);
            }
            else
            {
                Application.LoadLevel("VS");
            }
        }
    }

}
