/*
 * A base tile destroyer. DestroyTile starts a short timed animation and spawns one score popup per
 * tile. UpdateAnimation advances the timer; once it passes 1 it counts destroyAtTime down, then
 * EndAnimation marks the animation finished and runs the subclass hook. UpdateAnimation returns
 * true only on the frame the countdown expires, and false afterwards until StartAnimation runs
 * again.
 */
using UnityEngine;

public class PuzzleTileDestroyer : MonoBehaviour {

    private bool tileDestroyAnimationFinished = false;

    public bool IsTileDestroyAnimationFinished()
    {
        if (tileDestroyAnimationFinished)
            return true;
        return false;
    }

    public float destroyAtTime;
    public float animationTime;

    public virtual void EndAnimationExtra()
    {
    }

    public void EndAnimation()
    {
        tileDestroyAnimationFinished = true;
        EndAnimationExtra();
    }

    public void StartAnimation()
    {
        destroyAtTime = 0.1f;
        animationTime = 0f;
        tileDestroyAnimationFinished = false;
    }

    /// <summary>
    /// Each popup is placed at the tile's parent position, so every tile needs a parent transform.
    /// </summary>
    public virtual void DestroyTile(GameObject[] tiles, string score)
    {
        StartAnimation();
        for (int i = 0; i < tiles.Length; i++)
        {
            ParticleLibrary.CreatePopupText(tiles[i].transform.parent.position, score);
        }
    }

    // 0 = Nothin'
    // 1 = Destroying...| Nothing yet
    // 2 = Destroy action...
    public virtual int AnimateDestroy(PuzzleTile tile)
    {
        return 2;
    }

    public virtual void UpdateAnimationDuring()
    {
    }

    /// <summary>
    /// At 60 fps, deltaTime of about 0.0167 adds about 0.133 per frame, so animationTime passes 1
    /// on the eighth frame. The 0.1 countdown then takes about six more frames.
    /// </summary>
    public virtual bool UpdateAnimation()
    {
        if (IsTileDestroyAnimationFinished())
            return false;
        animationTime += Time.deltaTime * 8;
        UpdateAnimationDuring();
        if (animationTime > 1f)
        {
            

            destroyAtTime -= Time.deltaTime;
            if (destroyAtTime <= 0f)
            {
                EndAnimation();
                return true;
            }
        }
        return false;
    }

}
