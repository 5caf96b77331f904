/*
 * Awake stores two layouts of this object, original and flipped, each a fixed local position and
 * scale. While OrientationChanger.changed is set, Update reassigns this transform's local position
 * and scale from one of those two layouts, chosen by GameSettings.GetPosition.
 */
using UnityEngine;

public class OrientationChangerTray : MonoBehaviour
{
    /// <summary>
    /// Copies of this object's local position and scale, one pair for each layout.
    /// </summary>
    private Vector3 originalPosition, originalScale;
    private Vector3 flippedPosition, flippedScale;
    void Awake()
    {
        Vector3 p = this.transform.localPosition;
        Vector3 s = this.transform.localScale;

        float x = 3.08f;
        float scaleY = -2.615103f;
        float y = -1.09f;
        float z = -2.67f;

        p.x = x;
        p.y = y;
        p.z = z;
        s.y = scaleY;
        originalPosition = p;
        originalScale = s;

        p = this.transform.localPosition;
        s = this.transform.localScale;
        x = -3.08f;
        scaleY = 2.615103f;
        y = -0.42f;
        z = -2.67f;
        p.x = x;
        p.y = y;
        p.z = z;
        s.y = scaleY;
        flippedPosition = p;
        flippedScale = s;
    }
    /// <summary>
    /// Does work only on frames where OrientationChanger.changed is still true.
    /// </summary>
    void Update()
    {
        if (OrientationChanger.changed)
        {
            if (GameSettings.GetPosition())
            {
                gameObject.transform.localPosition = originalPosition;
                gameObject.transform.localScale = originalScale;
            }
            else
            {
                gameObject.transform.localPosition = flippedPosition;
                gameObject.transform.localScale = flippedScale;
            }
        }
    }


}
