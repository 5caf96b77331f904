/*
 * Each frame, shows the table arrow only while the player can add tiles. It is hidden while tile
 * adding is blocked, the game has ended, a special is active, a combo popup is visible or a combo
 * is running.
 */
using UnityEngine;

public class PuzzleTableArrow : MonoBehaviour {

    public PuzzlerEngine engine;
    public MeshRenderer spriteRenderer;

    void Update()
    {
        if (!engine.puzzleCanvas.TileAddAllowed() || engine.HasEnded() || engine.puzzleCanvas.IsSpecialActivated()
            || engine.comboPopupSystem.IsPopupVisible(false, true) || engine.puzzleCanvas.runningCombo > 0)
            spriteRenderer.enabled = false;
        else
            spriteRenderer.enabled = true;
    }
}
