/*
 * Runs a special attack on the puzzle board. Activate swaps in an optional tile destroyer, runs
 * the subclass hook and starts SpecialUpdate on this component. The default SpecialUpdate destroys
 * all pieces, shakes the camera and calls Deactivate. Deactivate resets the combo, hides both
 * animations, restores the saved destroyer and clears isActivated. Subclasses override
 * SpecialUpdate and StartAttack and build them from the shared coroutines here (camera moves,
 * pushing the stack up or down, waiting for combos), chaining them with yield return
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSpecialMove : MonoBehaviour {

    public PuzzlerEngine engine;
    public PuzzleTileDestroyer changeDestroyer;

    public SuperAnimation superStart;
    public SuperAnimation superAttack;
    public bool isActivated = false;
    public bool forceActivate = false;
    public string cameraAngle = "super";

    public void AllowTap()
    {

    }

    public bool IsTapped()
    {
        return true;
    }

    public void EndTap()
    {
    }

    /// <summary>
    /// When changeDestroyer is null nothing is swapped, and RevertDestroyer then does nothing
    /// either. Calling this twice before a revert would save changeDestroyer itself as the
    /// original, so each Activate needs its Deactivate before the next one.
    /// </summary>
    private void ChangeDestroyer()
    {
        if (changeDestroyer == null)
            return;
        originalDestroyer = engine.puzzleCanvas.puzzlePieceDestroyer;
        engine.puzzleCanvas.puzzlePieceDestroyer = changeDestroyer;
    }

    /// <summary>
    /// Holds the canvas destroyer from before Activate; it is meaningful only between
    /// ChangeDestroyer and RevertDestroyer.
    /// </summary>
    private PuzzleTileDestroyer originalDestroyer;
    private void RevertDestroyer()
    {
        if (changeDestroyer == null)
            return;
        engine.puzzleCanvas.puzzlePieceDestroyer = originalDestroyer;
    }

    /// <summary>
    /// Subclass hooks: ActivateExtra runs after the destroyer swap in Activate, and DeactivateExtra
    /// runs after the revert in Deactivate.
    /// </summary>
    public virtual void ActivateExtra()
    {
    }

    public virtual void DeactivateExtra()
    {
    }

    public void Activate()
    {
        EndTap();
        engine.puzzleCanvas.specialAttackRandomizer.Randomize();
        if (engine.tapEffect != null)
            engine.tapEffect.ActivateEndForce ();
        isActivated = true;
        if (superStart != null)
            superStart.gameObject.SetActive(false);
        if (superAttack != null)
            superAttack.gameObject.SetActive(false);

        ChangeDestroyer();
        ActivateExtra();
        // The coroutine belongs to this MonoBehaviour, so disabling or destroying its object stops
        // the sequence before Deactivate is reached.
        StartCoroutine(SpecialUpdate());
    }

    public void Deactivate()
    {

        EndTap();
        engine.puzzleCanvas.ResetCombo();
        
        if (superStart != null)
            superStart.gameObject.SetActive(false);
        if (superAttack != null)
            superAttack.gameObject.SetActive(false);

        engine.puzzleCanvas.ForceConfirmTileAllowed();
        RevertDestroyer();
        DeactivateExtra();

        isActivated = false;
    }

    /// <summary>
    /// The default attack clears the board and deactivates within a single frame, with no camera
    /// move or waiting.
    /// </summary>
    public virtual IEnumerator SpecialUpdate()
    {
        engine.puzzleCanvas.DestroyAllPieces();
        engine.cameraSystem.GameoverShake();

        Deactivate();
        yield return null;
    }

    void Update()
    {
    }

    public void AnimateIntro()
    {
        if (superStart != null)
            superStart.Animate();
    }

    /// <summary>
    /// Waits for the camera system to report finished, then waits one more end-of-frame before
    /// returning.
    /// </summary>
    public IEnumerator StartCamera()
    {
        engine.cameraSystem.ChangeCameraPoint(cameraAngle);
        while (!engine.cameraSystem.IsFinished())
            yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
    }

    public IEnumerator ResetCamera()
    {
        engine.cameraSystem.Reset();
        while (!engine.cameraSystem.IsFinished())
            yield return new WaitForEndOfFrame();
        engine.cameraSystem.Reset();
    }

    /// <summary>
    /// Calls MoveSpeedUp twice per frame until some column touches the top. If one already does, it
    /// only waits one frame.
    /// </summary>
    public IEnumerator PushUp()
    {
        if (!engine.puzzleCanvas.AColumnTouchTheTop())
        while (!engine.puzzleCanvas.AColumnTouchTheTop())
        {
            engine.puzzleCanvas.pushMover.MoveSpeedUp();
            engine.puzzleCanvas.pushMover.MoveSpeedUp();
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Pushes only until the highest reached row changes. For example, if GetHighestRowReached is
    /// 5, it speeds up once per frame until it returns anything other than 5. It does nothing if a
    /// column already touches the top.
    /// </summary>
    public IEnumerator PushUpAbit()
    {
        if(!engine.puzzleCanvas.AColumnTouchTheTop())
        {
            int highest = engine.puzzleCanvas.GetHighestRowReached();
            while(highest == engine.puzzleCanvas.GetHighestRowReached())
            {
                engine.puzzleCanvas.pushMover.MoveSpeedUp();
                yield return new WaitForEndOfFrame();
            }
        }
        yield return null;
    }

    /// <summary>
    /// Pushes the stack down to 3 rows, then waits 0.5 seconds in total.
    /// </summary>
    public IEnumerator PushDown()
    {
        engine.puzzleCanvas.pushMover.PushDownToRows(3 );
        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Keeps waiting while a combo is running or a combo popup is visible.
    /// </summary>
    public IEnumerator WaitForComboEnd()
    {
        while (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible())
            yield return new WaitForEndOfFrame();
    }

    public virtual IEnumerator StartAttack()
    {
        yield return null;
    }

    /// <summary>
    /// Same push as PushDown but to 1 row, with a camera shake and no waiting.
    /// </summary>
    public void PushDownPhysics()
    {
        engine.cameraSystem.GameoverShake();
        engine.puzzleCanvas.pushMover.PushDownToRows(1);
    }

}
