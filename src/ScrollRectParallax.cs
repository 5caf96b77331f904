/*
 * Copies this ScrollRect's velocity to linked ScrollRects, scaling only the horizontal part:
 * avatarInfo at four times, background and foreground at their speed factors, so layers drift at
 * different rates. Any unset link is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectParallax : MonoBehaviour {
    public ScrollRect background;
    public ScrollRect avatarInfo;
    public ScrollRect foreground;
    public float backgroundSpeed = .3f;
    public float foregroundSpeed = .2f;

    public void Move() {
        if (avatarInfo) {
            Vector2 newVelocity = GetComponent<ScrollRect>().velocity;
            newVelocity.x *= 4f;
            avatarInfo.velocity = newVelocity;
        }
        if (background) {
            Vector2 newVelocity = GetComponent<ScrollRect>().velocity;
            newVelocity.x *= backgroundSpeed;
            background.velocity = newVelocity;
        }
        if (foreground) {
            Vector2 newVelocity = GetComponent<ScrollRect>().velocity;
            newVelocity.x *= foregroundSpeed;
            foreground.velocity = newVelocity;
        }
    }
}
