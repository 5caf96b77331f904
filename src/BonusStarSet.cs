/*
 * After a half-second delay, animates the first finishedStars stars one at a time. Each frame, the
 * first unfinished star gets Animate, so the next star waits until Finish is called on the one
 * before it.
 */
using UnityEngine;

public class BonusStarSet : MonoBehaviour
{
    public BonusStar[] bonusStars;
    private float delay = 0.5f;
    private int finishedStars = 2;

    public void SetQuota(int star, int quota)
    {
        bonusStars[star].SetQuota(quota);
    }

    public void SetStarsFinished(int stars)
    {
        finishedStars = stars;
    }

    public void Update()
    {
        if (delay >= 0)
        {
            delay -= Time.deltaTime;
        }
        else
        {
            for (int i = 0; i < bonusStars.Length; ++i)
            {
                // Stars from finishedStars onward are never animated; the default of 2 holds until
                // SetStarsFinished changes it.
                if (i >= finishedStars)
                {
                    return;
                }
                else
                {
                    if (!bonusStars[i].IsFinished())
                    {
                        bonusStars[i].Animate();
                        break;
                    }
                }
            }
        }
    }
}
