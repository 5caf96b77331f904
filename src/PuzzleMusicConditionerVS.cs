/*
 * Chooses the music for a match with several boards by checking them in order. The first board
 * that is ended or has a column at the top decides. A busy board without a close-call push leaves
 * the music unchanged and stops the check for the remaining boards. If no board calls for anything
 * else, "Normal" plays.
 */
using UnityEngine;

public class PuzzleMusicConditionerVS : MonoBehaviour {

    public PuzzleCanvas[] canvases;
    public MusicPlayer musicPlayer;

    void Update()
    {
        if (Time.timeSinceLevelLoad < 1)
        {
            return;
        }

        if (musicPlayer == null)
            return;

        foreach (PuzzleCanvas canvas in canvases)
        {
            if (canvas == null)
            {
                continue;
            }

            if (canvas.runningCombo > 0 || canvas.engine.comboPopupSystem.IsPopupVisible() || !canvas.TileAddAllowed())
            {
                if (!canvas.closeCallPush)
                    return;
            }

            if (canvas.engine.HasEnded())
            {
                // Any one board ending plays "GameOver". Unlike the single-board version, this is
                // not latched, so it is set again every frame.
                musicPlayer.SetAlertMusic("GameOver");
                return;
            }

            if (canvas.AColumnTouchTheTop() && !canvas.closeCallPush)
            {
                musicPlayer.SetAlertMusic("Alert");
                return;
            }
        }

        musicPlayer.SetAlertMusic("Normal");
        return;
    }
}
