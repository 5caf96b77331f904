/*
 * Turns on the Toggle of whichever scroll-snapped entry is centred.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarBuyScript : MonoBehaviour {
    public ScrollRectSnap scrollRectSnap;

    public void OnPress() {
        scrollRectSnap.contents[scrollRectSnap.GetCenter()].GetComponent<Toggle>().isOn = true;
    }
}
