/*
 * Controls an animated effect object for the puzzle engine: callers start it with Animate, then
 * poll IsFinished and IsDestroyBread, whose flags are raised by animation events calling Finished
 * and DestroyBread. Event methods can also shake the engine's camera. With script movement allowed
 * and followHighestTile set, the object's z eases each frame toward the highest column's top tile.
 */
using UnityEngine;

public class SuperAnimation : MonoBehaviour {

    public PuzzlerEngine engine;
    public Animator animator;

    bool destroyBread;

    bool finished = false;
    public bool allowScriptMove;

    public bool followHighestTile;

    float lerpSpeed = 10;

	public void ResetPosition()
	{
		if (followHighestTile) {
			LerpToTop(1);
		}
	}

    public void Animate()
    {
        finished = false;
        lerpSpeed = 10;
        // Deactivating then reactivating restarts the Animator from its default state, so the
        // animation replays even if it was already running.
        gameObject.SetActive(false);

        gameObject.SetActive(true);

        animator.SetBool("With Bounce", engine.puzzleCanvas.specialAttackRandomizer.withBounce);
    }

    public void Animate(string trigger)
    {
        finished = false;
        lerpSpeed = 10;
        gameObject.SetActive(true);
        animator.SetTrigger(trigger);
    }

    /// <summary>
    /// A consume-once flag: after one DestroyBread event this returns true a single time, then
    /// false until the next event.
    /// </summary>
    public bool IsDestroyBread()
    {
        if (destroyBread)
        {
            destroyBread = false;
            return true;
        }

        return false;
    }

    public void ResetFinished()
    {
        finished = false;
    }

    public bool IsFinished()
    {
        return finished;
    }


    public void FinishAndDisable()
    {
        Finished();
        gameObject.SetActive(false);
    }
    
    //event method
    public void DestroyBread()
    {
        destroyBread = true;
    }

    //event method
    public void Finished()
    {
        finished = true;
    }

    //event method
    public void Shake()
    {
        engine.cameraSystem.Shake();
    }

    public void ShakeHard()
    {
		engine.cameraSystem.GameoverShake();
    }

    public void LerpToHighest(float lerp)
    {
        Vector3 lerpedPosition = transform.position;

        int columnId = engine.puzzleCanvas.GetHighestColumn();
        int highestTile = engine.puzzleCanvas.puzzleColumn[columnId].GetHighestTileNoNegativeNoDontCheck(false);

        // Clamps an index past the end to the last tile, e.g. 8 with 8 tiles becomes 7.
        if (highestTile >= engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile.Length)
        {
            highestTile = engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile.Length - 1;
        }

        lerpedPosition.z = engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile[highestTile].transform.position.z;

        // Only z differs from the current position; Vector3.Lerp clamps the factor to 0..1, so a
        // factor of 1 snaps onto the target.
        transform.position = Vector3.Lerp(transform.position, lerpedPosition, lerp);

    }

    public void LerpToTop(float lerp)
    {
        Vector3 lerpedPosition = transform.position;

        int columnId = engine.puzzleCanvas.GetHighestColumn();
        int highestTile = engine.puzzleCanvas.puzzleColumn[columnId].GetHighestTileNoNegativeNoDontCheck(false);
        // The target is always the column's last tile, whatever the call above returned.
        highestTile = engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile.Length - 1;

        lerpedPosition.z = engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile[highestTile].transform.position.z;

        transform.position = Vector3.Lerp(transform.position, lerpedPosition, lerp);

    }

    public void SetLerpSpeed(float speed)
    {
        lerpSpeed = speed;
    }


    void Update()
    {
        if (!allowScriptMove)
            return;
        

        if (followHighestTile)
        {
            // With lerpSpeed 10 and a 0.016 s frame, each frame closes 16% of the remaining z
            // distance.
            LerpToHighest(Time.deltaTime * lerpSpeed);
        }
    }


}
