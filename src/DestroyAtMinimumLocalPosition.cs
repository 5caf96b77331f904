/*
 * Each frame, once all three local coordinates are at or below the minimum, deactivates the parent
 * object and adds any non-zero addScore to the mini game.
 */
using UnityEngine;

public class DestroyAtMinimumLocalPosition : MonoBehaviour
{
    public Vector3 minimumLocalPosition;
    public int addScore = 0;
    public bool isLessThan = true;
    public bool destroyParent = true;
    public bool disableDontDestroy = true;

    void Update()
    {
       if(transform.localPosition.x <= minimumLocalPosition.x)
        {
            if (transform.localPosition.y <= minimumLocalPosition.y)
            {
                if (transform.localPosition.z <= minimumLocalPosition.z)
                {
                    // Deactivating the parent also makes this object inactive, which stops its
                    // Update, so the score is added once.
                    transform.parent.gameObject.SetActive(false);

                    if(addScore != 0)
                    {
                        MiniGameEngine.current.AddScore(addScore);
                    }
                }
            }
        }
    }
}
