/*
 * Drives the computer opponent. On each physics step it skips turns while popups, the game end,
 * round splashes, blocked tile adds, running combos or a finished game-over apply. Otherwise it
 * counts down a timer and adds a random tile when the timer drops below zero.
 */
using UnityEngine;
using System;

public class PuzzlerComputerPlayer : MonoBehaviour {

    public PuzzlerEngine engine;
    public PuzzlerEngineVSSplash puzzlerEngineVSSplash;
    public EngineGameOverVS engineGameOverVS;

    private float computerSpeed = 0.1f;
    private float computerMove = 1.5f;

    private void ResetMove() {
        // The next delay is a random float between 0.1 and 2.1 seconds.
        computerMove = UnityEngine.Random.Range(computerSpeed, computerSpeed + 2.0f);
    }

	// Update is called once per frame
	void FixedUpdate () {

        if (!engine.IsComputer())
            return;

        // pause
        if (engine.comboPopupSystem.IsPopupVisible())
            return;

        // Game has ended
        if (engine.HasEnded())
            return;

        // Pause between rounds
        if (puzzlerEngineVSSplash.ArePopupsVisible())
            return;

        if (!engine.puzzleCanvas.TileAddAllowed())
            return;

        if (engine.puzzleCanvas.runningCombo > 0)
            return;

        if (engineGameOverVS.gameoverFinished)
            return;

        // Inside FixedUpdate, deltaTime is the fixed timestep.
        computerMove -= Time.deltaTime;
        if (computerMove < 0) {
            engine.puzzleCanvas.RandomAdd();
            ResetMove();
        }
    }
}
