/*
 * Mirrors scene objects to match the engine's screen-flip state. The static changed flag is raised
 * in Awake and cleared at the end of the frame of the first pass, once the trays' Update has read
 * it, so the mirroring runs once per raise rather than on every physics step. Each pass makes the
 * x scale of this object, flip and dontFlip, and the y scale of trayParent and trays, negative when
 * flipped and positive otherwise, keeping magnitudes. It also tilts swapObject by 14 degrees one
 * way or the other.
 */
using UnityEngine;

public class OrientationChanger : MonoBehaviour
{
    /// <summary>
    /// All instances share this flag, and OrientationChangerTray reads it. The first LateUpdate
    /// after a pass clears it for every instance.
    /// </summary>
    public static bool changed = true;
    static bool passed;
    public PuzzlerEngine engine;
    public bool legacyTransform;
    public GameObject[] flip;
    public GameObject[] dontFlip;
    public GameObject[] trayParent;
    public GameObject[] trays;
    public GameObject swapObject;


    void Awake()
    {
        OrientationChanger.changed = true;
        // Calling FixedUpdate directly applies the first pass before the first physics step.
        FixedUpdate();
    }
    void FixedUpdate()
    {
        bool isFlip = engine.IsScreenFlip();

        if (changed)
        {
            Vector3 scale = gameObject.transform.localScale;
            // Mathf.Abs makes each pass repeatable: running it again with the same flip state
            // leaves the scale unchanged.
            float scaleX = Mathf.Abs(scale.x);
            if (isFlip) scaleX = -scaleX;

            scale.x = scaleX;
            gameObject.transform.localScale = scale;

            foreach (GameObject f in flip)
            {
                if (f == null) continue;
                Vector3 scale2 = f.transform.localScale;
                if (isFlip) scale2.x = -Mathf.Abs(scale2.x); else scale2.x = Mathf.Abs(scale2.x);
                f.transform.localScale = scale2;
            }
            // dontFlip objects get the same x-sign change as flip.
            foreach (GameObject f in dontFlip)
            {
                if (f == null) continue;
                Vector3 scale2 = f.transform.localScale;
                if (isFlip) scale2.x = -Mathf.Abs(scale2.x); else scale2.x = Mathf.Abs(scale2.x);
                f.transform.localScale = scale2;
            }
            foreach (GameObject f in trayParent)
            {
                if (f == null) continue;
                Vector3 scale2 = f.transform.localScale;
                if (isFlip) scale2.y = -Mathf.Abs(scale2.y); else scale2.y = Mathf.Abs(scale2.y);
                f.transform.localScale = scale2;
            }
            foreach (GameObject f in trays)
            {
                if (f == null) continue;
                Vector3 scale2 = f.transform.localScale;
                if (isFlip) scale2.y = -Mathf.Abs(scale2.y); else scale2.y = Mathf.Abs(scale2.y);
                f.transform.localScale = scale2;
            }
            passed = true;
            if (swapObject)
                swapObject.transform.localRotation = Quaternion.Euler(0, 0, isFlip ? 14 : -14);

        }
    }
    void LateUpdate()
    {
        if (passed)
            changed = passed = false;
    }
}
