/*
 * On enable, moves this ScrollRect's own rect to anchored 0,0 and sets its content's vertical
 * anchored position to 0, keeping content x.
 */
using UnityEngine;

public class ScrollRectReset : MonoBehaviour {

    void OnEnable()
    {
        //Reset the height position to 0
        gameObject.GetComponent<UnityEngine.UI.ScrollRect>().gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        gameObject.GetComponent<UnityEngine.UI.ScrollRect>().content.anchoredPosition = new Vector2(gameObject.GetComponent<UnityEngine.UI.ScrollRect>().content.anchoredPosition.x, 0);
    }
}
