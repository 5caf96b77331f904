/*
 * A ground pound special. Once the camera moves and combos settle, it pushes the stack up to the
 * top and knocks it down one row. It then removes and scores the highest top tiles, one pass per
 * superAttack cycle, until a pass removes nothing. Finally it plays the End animation and either
 * forces a winning game over when the canvas reports superWin or resets the camera, calling
 * Deactivate in both branches.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSpecialMoveGroundPound : PuzzleSpecialMove {

    public override void ActivateExtra()
    {
    }

    public override void DeactivateExtra()
    {
    }

    /// <summary>
    /// Each pass waits for the attack animation to reach its bread-destroy point before removing
    /// tiles. The loop ends only when RemoveAndScoreAllTopTilesHighest returns false. Without
    /// superAttack, the passes run one per frame.
    /// </summary>
    public override IEnumerator StartAttack()
    {
        while (true)
        {
            if (superAttack != null)
            {
                superAttack.Animate("Attack");
                while (!superAttack.IsDestroyBread())
                    yield return new WaitForEndOfFrame();
            }
            bool destroyedAtile = engine.puzzleCanvas.RemoveAndScoreAllTopTilesHighest();
            if (!destroyedAtile)
                break;
            engine.puzzleCanvas.CheckIsMissionDuringSuper();
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public override IEnumerator SpecialUpdate()
    {
        yield return StartCoroutine(StartCamera());
        yield return StartCoroutine(WaitForComboEnd());

        AnimateIntro();
        yield return new WaitForSeconds(0.25f);
        // Makes room first when the stack already touches the top; otherwise the PushUp below
        // would return at once.
        if (engine.puzzleCanvas.AColumnTouchTheTop())
            yield return StartCoroutine(PushDown());

        if (superAttack != null)
        {
            superAttack.ResetPosition();
            superAttack.Animate();
        }
      

        yield return StartCoroutine(PushUp());

        // Attack push down
        PushDownPhysics();

        yield return new WaitForSeconds(0.5f);
        // The intro and the attack animation must both be finished before the passes start.
        // ResetFinished is called before superAttack is reused for the passes and the End clip.
        if (superStart != null)
        while (!superStart.IsFinished())
            yield return new WaitForEndOfFrame();

        if (superAttack != null)
        {
            while (!superAttack.IsFinished())
                yield return new WaitForEndOfFrame();
            superAttack.ResetFinished();
        }

        yield return StartCoroutine(StartAttack());

        engine.comboPopupSystem.specialPopup.GetComponent<Animator>().SetTrigger("Finished");

        engine.cameraSystem.GameoverShake();

        // End camera things..
        if (superAttack != null)
        {
            superAttack.Animate("End");
            while (!superAttack.IsFinished())
                yield return new WaitForEndOfFrame();
        }

        // On superWin, Deactivate runs before the game-over state is set, and the camera is not
        // reset on this branch.
        if (engine.puzzleCanvas.superWin)
        {
            Debug.LogError("superwin");
            Debug.Break();

            Deactivate();
            engine.engineGameOver.ChangeGameOverState(GameOverState.Win);
            engine.puzzleCanvas.ForceGameOver();
        }
        else
        {
            yield return StartCoroutine(ResetCamera());

            Deactivate();
        }

        yield return null;
    }
}
