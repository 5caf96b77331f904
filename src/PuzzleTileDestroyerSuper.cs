/*
 * A super-move destroyer. It uses a 0.05 s countdown instead of the base 0.1 s, and AnimateDestroy
 * grows each tile's value object toward scale 1.5 instead of moving it. This UpdateAnimation does
 * not check whether the animation has already ended, so every call after the countdown expires
 * returns true again and calls EndAnimation again.
 */
using UnityEngine;
using System.Collections;

public class PuzzleTileDestroyerSuper : PuzzleTileDestroyer
{

    public PuzzlerEngine engine;
    private bool shownStackers = false;
    private bool allowAnimate = true;

    /// <summary>
    /// Indexing tiles[0] means an empty array throws before anything starts.
    /// </summary>
    public override void DestroyTile(GameObject[] tiles, string score)
    {
        GameObject firstTile = tiles[0];
        GameObject lastTile = tiles[tiles.Length - 1];


        StartAnimation();

        // Overrides the 0.1 set by StartAnimation. With the 8x timer, the countdown starts about
        // 0.125 s in and ends about 0.05 s later.
        destroyAtTime = 0.05f;

        shownStackers = false; // override start the start thing...

        for (int i = 0; i < tiles.Length; i++)
        {
            ParticleLibrary.CreatePopupText(tiles[i].transform.parent.position, score);
        }
    }

    public void ShowStackers()
    {
        if (shownStackers)
            return;
        shownStackers = true;
        
    }

    /// <summary>
    /// Holds Time.timeScale at 0 for 0.1 s of real time regardless of sec, then restores it to 1.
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
        allowAnimate = false;

        Transform transformUse = tile.tileValue.transform;
        Vector3 targetUseScale = new Vector3(1.5f, 1.5f, 1.5f);
        transformUse.localScale = Vector3.Lerp(transformUse.localScale, targetUseScale, Time.deltaTime * 12f);
        if (Vector3.Distance(targetUseScale, transformUse.localScale) > 0.1f)
            return 1;

        tile.destroyed = true;
        allowAnimate = true;

        return 2;
    }

    /// <summary>
    /// At 60 fps, the eighth frame passes 1, and the 0.05 countdown ends about three frames later.
    /// </summary>
    public override bool UpdateAnimation()
    {
        animationTime += Time.deltaTime * 8;
        if (animationTime > 1f)
        {
            ShowStackers();

            destroyAtTime -= Time.deltaTime;
            if (destroyAtTime <= 0f)
            {
                EndAnimation();
                return true;
            }
        }
        return false;
    }

    void LateUpdate()
    {
        allowAnimate = true;
    }

    public override void UpdateAnimationDuring()
    {
    }

    public override void EndAnimationExtra()
    {
    }

}
