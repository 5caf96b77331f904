/*
 * Loads mission prefabs from the Resources "Missions" folder by index, builds the board from the
 * mission's layout string, and checks the moves limit and goal after play. The static missionId
 * survives scene loads. The map switcher sets it before reloading the scene, and LoadCurrentMap
 * reads it here. Each ChangeMission call destroys the previous mission instance and instantiates a
 * fresh one. The F10 and F11 keys step to the previous or next mission by reloading the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzleMapMissionSystem : MonoBehaviour {

    //Engine References
    public PuzzlerEngine engine;

    //Mission Loader
    public static int missionId = -1;

    //Test Mode
    public int testMissionId;

    //Mission Set
    public Text missionNumberText;
    public Text missionTypeText;
    public Text missionGoalText;
    public Text movesLeftText;

    //Current Mission
    PuzzleMapMission currentMission;

    /// <summary>
    /// Does nothing outside Mission games. It refreshes the HUD and ends the game on win or loss,
    /// so it is meant to be called after each move.
    /// </summary>
    public void CheckMissionWin()
    {
        if (engine.GetGameType() != PuzzleGameType.Mission)
            return;

        //Moves Left
        int movesLeft = (40) - engine.puzzleCanvas.playerStats.movesUsed;
        movesLeftText.text = "Moves Left:" + movesLeft;
        if (movesLeft <=0)
        {
            engine.puzzleCanvas.GameOver();
            return;
        }

        //Result
        if (currentMission.missionType.goalType == PuzzleMissionType.GoalType.Score)
        {
            // With goalValue 30 and score 12, this shows the converted 18 plus " Left". Win is
            // reached once the score is at least the goal.
            missionGoalText.text = ScoreText.ScoreConvert(currentMission.missionType.goalValue-engine.score.currentScore)+" Left";
            missionTypeText.text = "Get Score";
            if (engine.score.currentScore >= currentMission.missionType.goalValue)
            {
                engine.puzzleCanvas.GameOverWin();
                Debug.Log("WIN YEY");
            }
        }
        else
        {
            // Every goal type other than Score is judged here as special bread: the mission wins
            // once no specials remain.
            missionTypeText.text = "Special Bread";
            missionGoalText.text = engine.puzzleCanvas.puzzleTileSpecialSystem.SpecialCount() + " Left";
            if (!engine.puzzleCanvas.puzzleTileSpecialSystem.HasSpecial())
            {
                engine.puzzleCanvas.GameOverWin();
                Debug.Log("WIN YEY");
            }
        }
    }

    /// <summary>
    /// Index of the last asset in the folder, which is the order LoadAll returns.
    /// </summary>
    int GetNewestMission()
    {
        Object[] objs = Resources.LoadAll("Missions");
        return objs.Length - 1;
    }

    PuzzleMapMission GetMissionOnResource(int id)
    {
        Object[] objs = Resources.LoadAll("Missions");
        PuzzleMapMission[] mapMissions = (PuzzleMapMission[])objs;
        return mapMissions[id];
    }

    public PuzzleMapMission ChangeMission(int newMissionId)
    {
        //Destroy Old
        if (currentMission != null)
        {
            Destroy(currentMission.gameObject);
        }

        // A negative id selects the inspector's testMissionId, and -2 there means the newest
        // mission.
        if (newMissionId < 0)
        {
            newMissionId = testMissionId;
            if (testMissionId == -2)
            {
                newMissionId = GetNewestMission();
                Debug.LogError("asdas" + newMissionId);
            }
        }

        //Instantiate Mission
        Object obj;
        Object[] objs = Resources.LoadAll("Missions");
        // An id out of range falls back to the first mission.
        obj = (newMissionId >= 0 && newMissionId < objs.Length) ? objs[newMissionId] : null;
        if (obj == null)
        {
            newMissionId = 0;
            obj = objs[newMissionId];
        }
        currentMission = ((GameObject)Instantiate(obj)).GetComponent<PuzzleMapMission>();

        //Set This mission ID
        missionId = testMissionId = newMissionId;

        return currentMission;
    }

    /// <summary>
    /// Also instantiates a fresh copy and destroys the previous one; it does not just return the
    /// current mission.
    /// </summary>
    public PuzzleMapMission GetCurrentMission()
    {
        return ChangeMission(missionId);
    }

    public void LoadCurrentMap()
    {
        LoadMap(missionId);
    }

    public void LoadMap(int id)
    {
        //Set Current Mission
        PuzzleMapMission mission = ChangeMission(id);

        //Map MapData
        string mapData = ",,,,";
        bool flipMap = false;

        //If Mission Exists
        if (mission != null)
        {
            mapData = mission.mapData;
            if (mission.duplicateMap != null)
            {
                mapData = mission.duplicateMap.mapData;
                flipMap = mission.flipDuplicateMap;
            }
        }

        //Generate Map
        engine.puzzleCanvas.puzzleRandomizer.GenerateMap(mapData, flipMap);
        if (missionNumberText != null)
        {
            // Shows the zero-based resource index, not a count from 1.
            missionNumberText.text = "Mission "+testMissionId;
        }
    }

    public void NextMap()
    {
        PuzzlePlayMissionMap.IncrementMapStatic(1);
    }

    public void PreviousMap()
    {
        PuzzlePlayMissionMap.IncrementMapStatic(-1);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F10))
        {
            PreviousMap();
        }

        if (Input.GetKeyDown(KeyCode.F11))
        {
            NextMap();
        }
    }
}
