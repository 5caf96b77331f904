/*
 * A rolling pin special, written inline rather than with the base helpers. It moves the camera to
 * the "super" point and waits until no combo, popup or blocked tile-add is pending. It then plays
 * the intro, makes headroom and pushes the stack to the top. After pushing down one row and
 * waiting for the intro to finish and the attack to reach its destroy point, it clears every piece
 * in one call, shakes the camera, finishes the special popup, resets the camera and deactivates.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSpecialMoveRollingPin : PuzzleSpecialMove {

    public override void ActivateExtra()
    {
    }

    public override void DeactivateExtra()
    {
    }

    public override IEnumerator SpecialUpdate()
    {
        engine.cameraSystem.ChangeCameraPoint("super");
        while (!engine.cameraSystem.IsFinished())
            yield return new WaitForEndOfFrame();

        // Wait for everything..
        while (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible() || !engine.puzzleCanvas.TileAddAllowed())
            yield return new WaitForEndOfFrame();

        if (superStart != null)
            superStart.Animate(); 
        yield return new WaitForSeconds(0.25f);
        // Inline copy of PushDown: down to 3 rows and half a second of waiting, so the following
        // push-up has distance to cover.
        if (engine.puzzleCanvas.AColumnTouchTheTop())
        {
            engine.puzzleCanvas.pushMover.PushDownToRows(3);
            yield return new WaitForSeconds(0.25f);
            yield return new WaitForSeconds(0.25f);
        }

        // Inline copy of PushUp: two speed-ups per frame until a column reaches the top.
        if (!engine.puzzleCanvas.AColumnTouchTheTop())
            while (!engine.puzzleCanvas.AColumnTouchTheTop())
            {
                engine.puzzleCanvas.pushMover.MoveSpeedUp();
                engine.puzzleCanvas.pushMover.MoveSpeedUp();
                yield return new WaitForEndOfFrame();
            }


        int bonusBreak = 3;
        bool hadCombo = false;
        bool repeat = false;
        {
            engine.cameraSystem.GameoverShake();
            engine.puzzleCanvas.pushMover.PushDownToRows(1);
            yield return new WaitForSeconds (0.5f);

            if (superStart != null)
                while (!superStart.IsFinished())
                    yield return new WaitForEndOfFrame();

            // Actual attack thing...
            if (superAttack != null)
            {
                superAttack.Animate();
                while (!superAttack.IsDestroyBread())
                    yield return new WaitForEndOfFrame();
            }
            // One call removes all pieces, so there is a single destroy step instead of
            // GroundPound's repeated passes.
            engine.puzzleCanvas.DestroyAllPieces();
            if (superAttack != null)
            {
                superAttack.FinishAndDisable();
            }
            
            engine.cameraSystem.GameoverShake();

            engine.comboPopupSystem.specialPopup.GetComponent<Animator>().SetTrigger("Finished");

            yield return new WaitForSeconds(1f);
        }

        Debug.Break();

        engine.cameraSystem.Reset();
        while (!engine.cameraSystem.IsFinished())
            yield return new WaitForEndOfFrame();

        Deactivate();
        yield return null;
    }
}
