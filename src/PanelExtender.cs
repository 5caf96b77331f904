/*
 * After each extend request, sets the scroll content's height once, from the world distance
 * between extendFrom and extendTo plus half the screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelExtender : MonoBehaviour
{
    public ScrollRect scrollRect;
    public Transform extendFrom;
    public Transform extendTo;

    public RectTransform scrollContent;
    private float halfScroll;

    private bool extend = true;

    void OnEnable()
    {
        // Screen.height is an int, so this is integer division: 1081 gives 540.
        halfScroll = Screen.height / 2;
    }

    public void ExtendScrollContent(Transform newExtendTo)
    {
        extendTo = newExtendTo;
        extend = true;
    }

    void Update()
    {
        if (extend)
        {
            scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x,
                Vector2.Distance(extendFrom.position, extendTo.position) * 1.90284f + halfScroll);
            // Clearing the flag limits the resize to one frame per request.
            extend = false;
        }
    }
}
