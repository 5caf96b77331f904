/*
 * Moves this object up or down by ammount while the banner ad is to be shown, and back when it is
 * not, rechecked on each enable when move is set. The base height is captured on the first enable
 * only, so repeated enables never stack the offset.
 */
using UnityEngine;

public class CheckIfAdsOn : MonoBehaviour {
    public float ammount;
    float original;
    public bool move;
    bool init;

    void OnEnable()
    {
        if (!init)
        {
            init = true;
            original = transform.position.y;
        }

        if (AdsSystem.Instance.shouldShowBannerAd)
        {
           
            if(move)
            transform.position = new Vector3(transform.position.x, original + ammount, transform.position.z);
        }
        else 
        {
            if(move)
            transform.position = new Vector3(transform.position.x, original, transform.position.z);
        }
    }

    void OnDisable() 
    {
        Debug.Log("Ad should close");
    }
}
