/*
 * A special move that waits for the camera and for any running combo, then pushes the stack up
 * until the highest row changes and shakes the camera. After one-second pauses it returns the
 * camera and deactivates. Unlike the base SpecialUpdate, it leaves the board's pieces in place.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSpecialMoveCustomerAngry : PuzzleSpecialMove {

    public override void ActivateExtra()
    {
    }

    public override void DeactivateExtra()
    {
    }

    public override IEnumerator StartAttack()
    {
        engine.puzzleCanvas.DoBottomPushParticle();

        yield return StartCoroutine(PushUpAbit());

        engine.cameraSystem.GameoverShake();
        yield return null;
    }

    /// <summary>
    /// Only runningCombo is waited on here, not the combo popup, before the 1.25 second lead-in to
    /// the attack.
    /// </summary>
    public override IEnumerator SpecialUpdate()
    {
        yield return StartCoroutine(StartCamera());
        while (engine.puzzleCanvas.runningCombo > 0)
            yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1.25f);
        yield return StartCoroutine(StartAttack());
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ResetCamera());
        yield return new WaitForSeconds(1f);
        Deactivate();

        yield return null;
    }

}
