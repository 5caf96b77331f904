/*
 * Debug panel actions for testers: the tester name is loaded from and saved to PlayerPrefs, and
 * the buttons forward to the life, currency, popup and mission singletons. ResetPrefs tears down
 * every GameSystem, wipes all PlayerPrefs and restarts from the comic scene. UnlockAllMissions
 * works against whichever mission map singleton is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatEngine : MonoBehaviour
{
    public Text playerName;
    public Text debugger;
    /// <summary>
    /// Runs on every enable, so the name field shows the last saved tester name, or a placeholder
    /// when none has been saved yet.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("TesterName"))
        {
            playerName.text = PlayerPrefs.GetString("TesterName");
        }
        else
        {
            playerName.text = "Insert Name here";
        }
    }

    public static void SaveToString(string content)
    {
    }

    public void SetTesterName() 
    {
            // Stores whatever the name field holds right now, under the same key that OnEnable
            // reads.
            PlayerPrefs.SetString("TesterName", playerName.text);
    }

    public void AddLife()
    {
        LifeSystem.Instance.AddLife(1);
    }

    public void PayLife() 
    {
        LifeSystem.Instance.DeductLife(1);
    }

    public void AddBreadCurrency(int currency) 
    {
        PlayerInfo.Instance.AddBreadCurrency(currency);
    }
    
    public void WatchAdForCurrency()
    {
        PopupSystem.Instance.Open(Popups.WatchAd);
    }

    public void ResetPrefs() 
    {
        var gameSystems = FindObjectsOfType<GameSystem>();
        
        foreach (var gameSystem in gameSystems)
        {
            // Off at once, so what the systems save as they go off is written before DeleteAll, not after.
            gameSystem.gameObject.SetActive(false);
            Destroy(gameSystem.gameObject);
        }
        
        
        PlayerPrefs.DeleteAll();
		Application.LoadLevel("ComicScene");
    }

    public void PopupRewards() 
    {
        PopupSystem.Instance.Open(Popups.ReceiveReward);
    }

    /// <summary>
    /// Prefers the mission map screen and falls back to the goal loader only when no map instance
    /// exists. Each button carrying a MissionButton has its set unlocked, and the restart notice is
    /// appended once per such button.
    /// </summary>
    public void UnlockAllMissions() 
    {
        if(MissionMapUI.Instance) 
        {
            foreach (var mapButton in MissionMapUI.Instance.mapButtons) 
            {
                if(mapButton.GetComponent<MissionButton>())
                { 
                    PlayerInfo.Instance.UnlockMission(mapButton.GetComponent<MissionButton>().missionSetID);
                debugger.text+="restart game to see effect";
                }
            }
        }
        else if(MissionGoalLoader.Instance)
        {
            foreach (var mapButton in MissionGoalLoader.Instance.mapButtons) 
            {
                if(mapButton.GetComponent<MissionButton>())
                { 
                    PlayerInfo.Instance.UnlockMission(mapButton.GetComponent<MissionButton>().missionSetID);
                    debugger.text+="restart game to see effect";
                }
            }
        }
    }
    
    public void PlayLatestMan()
    {
           MissionMapUI.Instance. AnimateBalloonPlayLatest(true);
    }
    
}
