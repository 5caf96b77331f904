/*
 * Shows the versus round start and end splashes. ShowStart takes the count of finished rounds,
 * shows "ROUND n" one higher and plays the matching voice clip. ShowEnd plays the winner's voice,
 * shakes the camera, records the round and shows the final or the round end splash. After the
 * final splash it resets the static stats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlerEngineVSSplash : MonoBehaviour {

    public PuzzlerEngineVSList puzzlerEngineVSList;
    public Animator startSplash;
    public Text startSplashRound;
    public Text startSplashRound2;
    public Animator endSplash;
    public Animator endSplashNoScript;
    public Animator endLastSplash;

    public bool noPopup;

    public AudioClip playerOneWins;
    public AudioClip playerTwoWins;

    public AudioClip[] roundVoice;


    /// <summary>
    /// Checks the start, end and last end splashes; endSplashNoScript is not counted.
    /// </summary>
    public bool ArePopupsVisible() {
        // any of the three popups.

        if (startSplash.gameObject.activeSelf)
            return true;

        if (endSplash.gameObject.activeSelf)
            return true;

        if (endLastSplash.gameObject.activeSelf)
            return true;

        return false;
    }

    public void ShowStart(int round) {
        // Converts finished rounds to the round number. For example, 2 finished rounds show ROUND
        // 3 and use voice index 2.
        round++;

        // From the second round on, both end splashes from the previous round are hidden.
        if (round > 1) {
            if (endSplash.gameObject.activeSelf)
                endSplash.gameObject.SetActive(false);
            endSplashNoScript.gameObject.SetActive(false);
        }

        // subtract since round 1 is at [0]

        int r = (round-1);
        // With too few clips the last one is used: 3 clips and round 5 gives index 2.
        if (roundVoice.Length < round)
            r = roundVoice.Length - 1;
        if (GameSettings.GetVoice() && roundVoice[r])
        {
            UIAudioLibrary.PlaySound(roundVoice[r], PlayVoice.volume);
        }
        startSplashRound.text = "ROUND " + round;
        startSplashRound2.text = "ROUND " + round;
        startSplash.gameObject.SetActive(true);
        startSplash.SetBool("FirstMatch", puzzlerEngineVSList.IsFirstMatch());
    }
        
    public void ShowEnd(int playerId) {
        if (playerId == 0)
        {
            if (GameSettings.GetVoice() && playerOneWins)
            {
                UIAudioLibrary.PlaySound(playerOneWins, PlayVoice.volume);
            }
        } else
        {
            
            if (GameSettings.GetVoice() && playerTwoWins)
            {
                UIAudioLibrary.PlaySound(playerTwoWins, PlayVoice.volume);
            }
        }
            // The shake always uses engine 0, whoever won.
            puzzlerEngineVSList.engines[0].cameraSystem.GameoverShake();
        puzzlerEngineVSList.UpdateMatch(playerId);

        puzzlerEngineVSList.UpdateRoundsGraphic();

        if (puzzlerEngineVSList.IsLastMatch()) {
            Debug.Log("Winner game" + playerId);
            endLastSplash.GetComponent<EndscreenVSWin>().playerWin = playerId;
            endLastSplash.gameObject.SetActive(true);
            // Clearing the stats here makes the next Awake of PuzzlerEngineVSList start a new
            // match.
            PuzzlerEngineVSList.StaticReset();
        } else {
            Debug.Log("Winner round" + playerId);
            endSplash.GetComponent<EndscreenVSWin>().playerWin = playerId;
            endSplash.gameObject.SetActive(true);
        }
    }

}
