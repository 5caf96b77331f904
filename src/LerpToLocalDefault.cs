/*
 * Tweens this object into its local rest pose. Start adds the offsets to the current local
 * transform, then Update eases position to zero, scale to one and rotation to identity.
 */
using UnityEngine;

public class LerpToLocalDefault : MonoBehaviour {
    public Vector3 offsetPosition;
    public Vector3 offsetScale;
    public Quaternion offsetRotation;

    float lastRealTime;
    public bool useRealTime = true;
    float speed = 30;

    void Start() {
        // Real time keeps the tween running even when Time.timeScale is zero.
        if (useRealTime) {
            lastRealTime = Time.realtimeSinceStartup;
        }
        transform.localPosition += offsetPosition;
        transform.localScale += offsetScale;
        transform.localRotation = Quaternion.Euler(offsetRotation.eulerAngles + transform.localRotation.eulerAngles);
    }

    void Update() {
        float elapsed = 0;
        if (useRealTime) {
            elapsed = Time.realtimeSinceStartup - lastRealTime;
        }else {
            elapsed = Time.deltaTime;
        }

        // The per-frame blend is elapsed * 30. At 1/60 s it is 0.5, halving the remaining offset
        // each frame. Lerp clamps at 1, so any frame longer than 1/30 s snaps to rest.
        elapsed = elapsed * speed;
        transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, elapsed);
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), elapsed);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.identity, elapsed);
        lastRealTime = Time.realtimeSinceStartup;
    }
}
