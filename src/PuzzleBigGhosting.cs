/*
 * Each frame, decides whether the large preview of the next piece is shown, and drives the linked
 * ghosting animator's "Visible" flag from that decision. It is hidden outright while the big-next
 * setting is off, the game has ended, a special is active, a combo popup is up or a combo is
 * running. Otherwise it is visible unless the board is nearly full or a tap effect is playing. The
 * animator is only written, and the bun animator refreshed, when the result changes.
 */
using UnityEngine;

public class PuzzleBigGhosting : MonoBehaviour {

    public PuzzlerEngine engine;
    public PuzzleGhosting ghosting;
    /// <summary>
    /// Inverts the computed visibility, so this instance shows exactly when a normal one would
    /// hide.
    /// </summary>
    public bool opposite;
    public Animator bunAnimator;

    bool currentVisible;

    void Update()
    {
        // This branch writes false every frame without checking the previous value, ignores
        // opposite and never fires the bun "Refresh" trigger.
        if (!GameSettings.GetBigNext() || engine.HasEnded() || engine.puzzleCanvas.IsSpecialActivated() || engine.comboPopupSystem.IsPopupVisible(false, true) || engine.puzzleCanvas.runningCombo > 0)
        {
            currentVisible = false;
            ghosting.animator.SetBool("Visible",  false);
        }
        else
        {
            bool visible = true;
            // Row threshold: once the highest row reached is 7 or more, the preview would cover
            // the stack, so it hides.
            int hideFromRow = 7;
            if (engine.puzzleCanvas.GetHighestRowReached() >= hideFromRow || engine.puzzleCanvas.AColumnTouchTheTop() || engine.tapEffect && engine.tapEffect.isActiveAndEnabled)
            {
                visible = false;
            }
            // Compares against the possibly inverted value so the animator and the "Refresh"
            // trigger only fire on an actual change, not every frame.
            if (currentVisible != (opposite ? !visible : visible))
            {
                currentVisible = opposite ? !visible : visible;
                ghosting.animator.SetBool("Visible", currentVisible);
                if (bunAnimator)
                {
                    bunAnimator.SetTrigger("Refresh");
                }
            }
        }
    }
}
