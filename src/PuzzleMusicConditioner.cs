/*
 * Each frame, picks the music mode for a single-player board from the game state, in priority
 * order. Nothing happens for the first second after load. A special active plays "Super". A forced
 * win, or the end of the game, plays the game-over track once and then stops all further changes.
 * Combos, popups or blocked tile adds leave the current music alone unless there is a close-call
 * push. A last-five-seconds or full-column danger plays "Alert", and anything else plays "Normal".
 */
using UnityEngine;

public class PuzzleMusicConditioner : MonoBehaviour {

    public PuzzleCanvas canvas;
    public MusicPlayer musicPlayer;
    public bool forceGameOverWin;
    /// <summary>
    /// Once true, Update returns at once for the rest of the scene, so the game-over track is never
    /// replaced.
    /// </summary>
    bool gameoverPlayed;

    void Update()
    {
        if (Time.timeSinceLevelLoad < 1)
            return;
        if (gameoverPlayed)
            return;
        if (canvas == null)
            return;
        if (musicPlayer == null)
            return;

        if (canvas.IsSpecialActivated())
        {
            musicPlayer.SetAlertMusic("Super");
            return;
        }

        if (forceGameOverWin)
        {
            gameoverPlayed = true;
            musicPlayer.SetAlertMusic("GameOver");
            return;
        }

        // While the board is busy, the music is left unchanged, unless a close-call push is under
        // way, in which case the checks below still run.
        if (canvas.runningCombo>0 || canvas.engine.comboPopupSystem.IsPopupVisible() || !canvas.TileAddAllowed())
        {
            if (!canvas.closeCallPush)
                return;
        }

        if (canvas.engine.HasEnded())
        {
            // Only Win gets the winning track; every other end state, including time-out, plays
            // "GameOver Lose".
            switch(canvas.engine.engineGameOver.GetGameOverState())
            {
                case GameOverState.Win:
                    musicPlayer.SetAlertMusic("GameOver");
                    break;
                case GameOverState.LoseTime:
                    musicPlayer.SetAlertMusic("GameOver Lose");
                    break;
                default:
                    musicPlayer.SetAlertMusic("GameOver Lose");
                    break;
            }

            gameoverPlayed = true;
            return;
        }

        if (canvas.lastFiveSeconds)
        {
            musicPlayer.SetAlertMusic("Alert");
            return;
        }

        // Repeats the busy checks so that, during a close-call push, a full column does not switch
        // to "Alert".
        if (canvas.AColumnTouchTheTop() && !canvas.closeCallPush && canvas.TileAddAllowed() && canvas.runningCombo == 0 && !canvas.engine.comboPopupSystem.IsPopupVisible())
        {
            musicPlayer.SetAlertMusic("Alert");
            return;
        }

        musicPlayer.SetAlertMusic("Normal");
    }
}
