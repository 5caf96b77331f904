/*
 * Switches missions by writing the static mission index that PuzzleMapMissionSystem reads, then
 * reloading the "Mission" scene. The static methods work without an instance; the instance methods
 * are for UI buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzlePlayMissionMap : MonoBehaviour {


    public Animator loadingScreen;
    public string animationName;
    /// <summary>
    /// Set in Start, so it refers to the most recently started instance.
    /// </summary>
    public static PuzzlePlayMissionMap puzzlePlayMissionMap;

    void Start()
    {
        puzzlePlayMissionMap = this;
    }

    //For Internal Purposes
    public static void IncrementMapStatic(int inc)
    {
        ChangeMapStatic(PuzzleMapMissionSystem.missionId + inc);
    }

    public static void ChangeMapStatic(int mapId)
    {
        // Must be set before the load, because the reloaded scene reads it to pick the mission.
        PuzzleMapMissionSystem.missionId = mapId;
        Application.LoadLevel("Mission");
    }

    public void IncrementMap(int inc)
    {
        ChangeMapStatic(PuzzleMapMissionSystem.missionId + inc);
    }

    /// <summary>
    /// Restores time scale and starts the loading animation, then loads the scene straight away
    /// through ChangeMapStatic.
    /// </summary>
    public void ChangeMap(int mapId)
    {
        //Set Time to Normal , Incase A delegate paused it
        Time.timeScale = 1;

        if (loadingScreen != null)
            loadingScreen.Play(animationName);
        StartCoroutine(LevelLoad("Mission"));
        ChangeMapStatic(mapId);
    }

    IEnumerator LevelLoad(string name)
    {
        yield return new WaitForSeconds(2);
    }
}
