/*
 * Keeps per-round data in statics. Experience added through SetExp accumulates until ResetRoundExp
 * or the next Awake clears it. Update reports the round once, when the mini-game has ended or a
 * replay is flagged, guarded by reported.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class CurrentGameInfo : MonoBehaviour
{

    private AssetList bunlist;

    public static int[] currentGameBreadRecord, currentGameOnlyBreadRecord;
    public static int[] currentBreadSet = null;
    public MissionSystem missionSystem;

    private static int totalExpEarned;

    bool reported;
    // Use this for initialization
    void Awake()
    {
        totalExpEarned = 0;
        currentGameOnlyBreadRecord = new int[6];
    }

    // Update is called once per frame
    void Update()
    {
     

        // && binds tighter than ||, so each side requires reported to be false.
        if (MiniGameEngine.current.gameEnded && !reported || IngameHud.isReplay && !reported)
        {
            Debug.Log("game ended or replayed");
            GameEnded();
            reported = true;
        }
    }

    void GameEnded()
    {
      
    }

    public static void SetExp(int addexp)
    {
        totalExpEarned += addexp;
    }

    public static int GetRoundExp()
    {
        return totalExpEarned;
    }

    public static void ResetRoundExp()
    {
        totalExpEarned = 0;
    }


    public static void SaveGameCounter(int tileId, int number)
    {
    }


    public static void BreadCounter(int tileId, int number)
    {
    }


}
