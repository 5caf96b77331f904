/*
 * Awake stores this object's transform in both original and flipped and writes fixed position and
 * scale values into it. While OrientationChanger.changed is set, Update reassigns this transform's
 * local position and scale from one of those two references, chosen by GameSettings.GetPosition.
 */
using UnityEngine;

public class OrientationChangerTray : MonoBehaviour
{
    /// <summary>
    /// Both fields refer to this object's own Transform, not to copies of its values.
    /// </summary>
    private Transform original;
    private Transform flipped;
    void Awake()
    {
        original = gameObject.transform;
        flipped = gameObject.transform;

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
        original.localPosition = p;
        original.transform.localScale = s;

        p = flipped.transform.localPosition;
        s = flipped.transform.localScale;
        x = -3.08f;
        scaleY = 2.615103f;
        y = -0.42f;
        z = -2.67f;
        p.x = x;
        p.y = y;
        p.z = z;
        s.y = scaleY;
        flipped.position = p;
        flipped.localScale = s;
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
                gameObject.transform.localPosition = original.position;
                gameObject.transform.localScale = original.localScale;
            }
            else
            {
                gameObject.transform.localPosition = flipped.position;
                gameObject.transform.localScale = flipped.localScale;
            }
        }
    }


}
