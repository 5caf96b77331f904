/*
 * Describes one mission map as a prefab: its goal, its board layout string, and optional reuse of
 * another map's layout. The numbered difficulty and dev comment fields are tags; nothing in the
 * mission loader reads them.
 */
using UnityEngine;


//This script defines a map type
public class PuzzleMapMission : MonoBehaviour
{
    public bool devCommentsTested;

    public enum Difficulty
    {
        SuperEasy = 2,
        Easy = 4,
        Normal = 7,
        Hard = 9,
        VeryHard = 10,
        VeryHarder = 12,
        EasyOrHardLuckBased = 100,
        NotYetFinished = 101,
    }

    public string devComments = string.Empty;
    public Difficulty devCommentsDifficulty = Difficulty.Normal;

    /// <summary>
    /// When set, the loader uses that map's mapData and this map's flipDuplicateMap flag instead of
    /// this map's own mapData.
    /// </summary>
    public PuzzleMapMission duplicateMap;
    public PuzzleMissionType missionType;

    public int breadPieces = 5;
    public bool flipDuplicateMap;

    //Unlock
    public bool unlocked;

    //LifeRequirement
    public int lifeRequirement;

    //All Data of map
    public string mapData = ",,,,";

}
