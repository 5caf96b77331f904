/*
 * Animates a floating text popup that restarts its Start animation at full opacity on enable,
 * counts down, fades out and then deactivates its parent. The countdown pauses while the engine's
 * combo popup is visible, and once the engine has ended it runs faster and the parent drifts.
 */
using UnityEngine;

public class PopupTextTemplate : MonoBehaviour
{
    public PuzzlerEngine engine;
    public Animator animator;
    public Transform gotoTransformAtEnd;

    public TextMesh textMesh;
    float popupCurrent;
    float popupDuration = 0.5f;

    float gotoTransformAtEndSpeed = 6.0f;

    float gravityFall = -10.0f;

    void OnEnable()
    {
        popupCurrent = popupDuration;
        animator.StopPlayback();
        animator.ResetTrigger("End");
        animator.Play("Start");
        Color white = textMesh.color;
        white.a = 1.0f;
        textMesh.color = white;
        gravityFall = -10.0f;
    }

    void Update()
    {
        if (!engine.comboPopupSystem.IsPopupVisible())
        {
            popupCurrent -= Time.deltaTime;

            if (engine.HasEnded())
            {
                // Together with the line above, the timer drains six times as fast after the game
                // ends.
                popupCurrent -= Time.deltaTime * 5.0f;
            }
        }

        if (engine.HasEnded())
        {
            // gravityFall starts at -10, so Vector3.down times it moves the parent up at first;
            // gaining 35 per second, it turns to falling after about 0.29 seconds.
            gravityFall += Time.deltaTime * 35.0f;
            transform.parent.transform.Translate(Vector3.down * gravityFall * Time.deltaTime);
        }

        if (popupCurrent < 0.0f)
        {
            // Past zero the timer drains at double rate, and alpha = popupCurrent + 1 fades from 1
            // at zero to 0 at -1, where the parent is switched off.
            popupCurrent -= Time.deltaTime;
            Color newTextColor = textMesh.color;
            newTextColor.a = popupCurrent + 1.0f;
            textMesh.color = newTextColor;

            animator.SetTrigger("End");

            if (gotoTransformAtEnd != null)
            {
            }
        }

        if (popupCurrent < -1.0f)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}
