/*
 * Enables the Animator only at visuals level 2 or more, checking each frame but acting only when
 * the level changes, starting from the first frame.
 */
using UnityEngine;

public class DisableAnimationOnChangeSettings : MonoBehaviour {

    int lastVisuals = -1;

    // Update is called once per frame
    void Update ()
    {
        if (lastVisuals != GameSettings.GetVisuals())
        {
            lastVisuals = GameSettings.GetVisuals();

            GetComponent<Animator>().enabled = false;

            if (lastVisuals >= 2)
            {
                GetComponent<Animator>().enabled = true;
            }
        }
    }
}
