/*
 * Sets the Animator's Open bool and, on close, deactivates the parent or this object one second
 * later unless dontDisable is set.
 */
using UnityEngine;
using System.Collections;

public class UIanimations : MonoBehaviour {

    public Animator animator;
    public bool dontDisable;
    public bool popup;

    public GameObject parent;

    public void SetAnimationState(bool set)
    {
        animator.SetBool("Open", set);

        if (dontDisable)
            return;

        if (!set)
        {
                StartCoroutine(WaitBeforeClose());
        }
    }

    IEnumerator WaitBeforeClose()
    {
        // Scaled time, so a timeScale of 0 postpones the deactivation.
        yield return new WaitForSeconds(1);
        if (parent)
            parent.SetActive(false);
        else
            gameObject.SetActive(false);
    }
}
