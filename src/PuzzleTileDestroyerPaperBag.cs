/*
 * A paper bag destroyer. DestroyTile sets up a liner that sweeps from beyond the last matched tile
 * to beyond the first, with an end marker parked near the first tile. AnimateDestroy shrinks each
 * tile's value object, then slides and spins it toward that marker. UpdateAnimation drives the
 * sweep, shows the liner and marker once it passes 1, and at the end hides the liner and fires the
 * marker's End trigger. AnimateDestroy clears allowAnimate and LateUpdate restores it, so tiles
 * animate one call per frame and UpdateAnimation stalls while the flag is cleared.
 */
using UnityEngine;
using System.Collections;

public class PuzzleTileDestroyerPaperBag : PuzzleTileDestroyer {

    public PuzzlerEngine engine;

    public GameObject stackLiner;
    public Animator stackLinerEnd;

    private Vector3 stackLinerFrom = Vector3.zero;
    private Vector3 stackLinerTo = Vector3.zero;
    private bool shownStackers = false;
    private bool allowAnimate = true;

    /// <summary>
    /// tiles must not be empty. With a single tile, both ends coincide, the rotation stays identity
    /// and the offsets run along world forward.
    /// </summary>
    public override void DestroyTile(GameObject[] tiles, string score)
    {
        GameObject firstTile = tiles[0];
        GameObject lastTile = tiles[tiles.Length - 1];


        StartAnimation();
        stackLinerFrom = lastTile.transform.position;
        stackLinerTo = firstTile.transform.position;

        Quaternion rotatorLookAt = Quaternion.identity;
        // The rotation faces from the first tile toward the last. Example: last at (6,0,0) and
        // first at (0,0,0) give a sweep from (9,-1,0) to (-4,-1,0) and a marker parent at
        // (-3,0,0).
        if (stackLinerFrom != stackLinerTo)
            rotatorLookAt = Quaternion.LookRotation(stackLinerFrom-stackLinerTo);
        stackLinerFrom += rotatorLookAt * (Vector3.forward * 3);

        stackLinerEnd.transform.parent.position = stackLinerTo;
        stackLinerTo -= rotatorLookAt * (Vector3.forward * 4);
        stackLinerEnd.transform.parent.position -= rotatorLookAt * (Vector3.forward * 3);

        stackLinerEnd.transform.parent.gameObject.SetActive(true);

        // Both sweep ends sit at height -1, whatever the heights of the tiles.
        stackLinerFrom.y = stackLinerTo.y = -1f;
        stackLiner.transform.position = stackLinerEnd.transform.position;
        
        shownStackers = false; // override start the start thing...

        for (int i = 0; i < tiles.Length; i++)
        {
            ParticleLibrary.CreatePopupText(tiles[i].transform.parent.position, score);
        }
    }

    /// <summary>
    /// Runs once per DestroyTile. Switching each object off and on restarts its animation before
    /// the marker plays Start.
    /// </summary>
    public void ShowStackers()
    {
        if (shownStackers)
            return;
        shownStackers = true;

        stackLiner.SetActive (false); // REset force anim..
		stackLiner.SetActive(true);

		stackLinerEnd.gameObject.SetActive (false); // REset force anim..
		stackLinerEnd.gameObject.SetActive(true);
		stackLinerEnd.StopPlayback();
		stackLinerEnd.ResetTrigger("End");
		stackLinerEnd.Play("Start");

    }

    /// <summary>
    /// Holds Time.timeScale at 0 for 0.1 s of real time, whatever sec is passed, then sets it back
    /// to 1. realtimeSinceStartup is used because scaled time stops while the scale is 0.
    /// </summary>
    IEnumerator HitStopCoroutine(float sec)
    {
        sec = 0.1f;
        sec += Time.realtimeSinceStartup;
        while (sec > Time.realtimeSinceStartup)
        {
            Time.timeScale = 0.1f;
            Time.timeScale = 0;
            Debug.Log("z" + Time.realtimeSinceStartup + "sec" + sec);
            yield return null;
        }
        Debug.Log("z" + Time.realtimeSinceStartup + "sec" + sec);
        Time.timeScale = 1f;
        yield return null;
    }

    // 0 = Nothin'
    // 1 = Destroying...| Nothing yet
    // 2 = Destroy action...
    public override int AnimateDestroy(PuzzleTile tile)
    {
        tile.destroyed = true;
        if (!allowAnimate)
            return 0;
        allowAnimate = false;

        if (engine.comboPopupSystem.IsPopupVisible(false))
            return 0;
        
        Transform transformUse = tile.tileValue.transform;
        Vector3 targetUseScale = new Vector3(0.5f, 0.5f, 0.5f);
        // Lerping by deltaTime*12 each frame closes about a fifth of the remaining gap per frame
        // at 60 fps.
        transformUse.localScale = Vector3.Lerp(transformUse.localScale, targetUseScale, Time.deltaTime * 12f);
        if (Vector3.Distance(targetUseScale, transformUse.localScale) > 0.1f)
            return 1;
        
        tile.destroyed = false;
        allowAnimate = true;
        
        Vector3 targetUse = stackLinerEnd.transform.position;
        // Keeps the object's own height so it slides only horizontally.
        targetUse.y = transformUse.position.y;
        transformUse.position = Vector3.Lerp(transformUse.position, targetUse, Time.deltaTime * 10f);
        if (Vector3.Distance(targetUse, transformUse.position) > 0.1f)
            transformUse.Rotate(0, 1200f * Time.deltaTime, 0);
        
        return 2;
    }

	/// <summary>
	/// The liner position is written here directly, because this override does not call
	/// UpdateAnimationDuring.
	/// </summary>
	public override bool UpdateAnimation ()
	{
        if (IsTileDestroyAnimationFinished())
            return false;
        if (!allowAnimate)
            return false;
		animationTime += Time.deltaTime * 8;
        stackLiner.transform.position = Vector3.Lerp(stackLinerFrom, stackLinerTo, animationTime);
            if (animationTime > 1f) {
            ShowStackers ();

			destroyAtTime -= Time.deltaTime;
			if (destroyAtTime <= 0f) {
                EndAnimation();
                stackLiner.SetActive(false);
                stackLinerEnd.SetTrigger("End");
				return true;
            }
        }
		return false;
	}
	
	/// <summary>
	/// LateUpdate runs after every Update in the frame, so AnimateDestroy gets one fresh call each
	/// frame.
	/// </summary>
	void LateUpdate()
    {
        allowAnimate = true;
    }

    public override void UpdateAnimationDuring()
    {
        stackLiner.transform.position = Vector3.Lerp(stackLinerFrom, stackLinerTo, animationTime);
    }

    public override void EndAnimationExtra()
    {
        stackLiner.SetActive(false);
        stackLinerEnd.SetTrigger("End");
    }

}
