/*
 * Drives a menu panel that can hold child panels and opens one of them at a time. OnEnable wires
 * the close and navigation buttons once, then on every enable hides all children and can open a
 * default one. OpenMenu sets Animator flags and starts a coroutine that activates the chosen child
 * and deactivates the other active ones. Close only clears interaction and the Enable flag. The
 * panel is switched off later by WaitForAnimationToFinish, called from an animation event, which
 * can then ask a parent manager to open another child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    public bool openDefault;
    public int defaultMenuToOpen;

    public MenuManager[] childMenus;

    public Button[] navButtons;
    public Button[] closeButton;

    [Header("Parent UI Manager")]
    public bool useManager;
    public MenuManager manager;
    public int menuToOpen;

    //animations
    public int animationState = -1;

    [Header("Animation Controller")]
    public Animator animator;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Guards the one-time listener wiring, so enabling the panel again does not add duplicate
    /// listeners.
    /// </summary>
    bool init;
    int UIindexDefault;

    void OnEnable()
    {
        if (!init)
        {
            init = true;

            // Keeps the Inspector value of menuToOpen so that each enable can restore it after
            // other code has changed it.
            UIindexDefault = menuToOpen;

            foreach (Button b in closeButton)
            {
                b.onClick.AddListener(Close);
                // Sound listeners are added only if UIAudioLibrary.current exists at the first
                // enable; they are not added on later enables.
                if (UIAudioLibrary.current)
                    b.onClick.AddListener(UIAudioLibrary.PlayCancel);
            }

            foreach (Button b in navButtons)
            {
                if (UIAudioLibrary.current)
                    b.onClick.AddListener(UIAudioLibrary.PlayConfirm);
            }
        }

        menuToOpen = UIindexDefault;

        for (int i = 0; i < childMenus.Length; i++)
        {
            if (childMenus[i] != null)
            {
                childMenus[i].gameObject.SetActive(false);
            }
        }

        if (openDefault)
        {
            OpenMenu(defaultMenuToOpen);
        }
    }

    /// <summary>
    /// Opens the menu given an index
    /// </summary>
    /// <param name="index">Index.</param>
    public void OpenMenu(int index)
    {
        // Restores the interaction that Close turned off.
        canvasGroup.interactable = true;
        if (animator)
        {
            animator.SetBool("Enable", true);
            animator.SetBool("On", true);
			animator.SetInteger("Direction", animationState);
        }
        StartCoroutine(Animate(index));
    }
    #region StateChild
    /// <summary>
    /// Determines whether or not the childrenMenus are closed.
    /// </summary>
    /// <returns><c>true</c> if this instance is all closed; otherwise, <c>false</c>.</returns>
    public bool AllClosed()
    {
        foreach(MenuManager menu in childMenus)
        {
            if(menu != null)
            {
                if(menu.gameObject.activeSelf)
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion
    /// <summary>
    /// Closes the manager. Disables interaction and calls for an animation.
    /// </summary>
	public void Close()
    {
        canvasGroup.interactable = false;
        if(animator && HasParameter("Enable", animator))
        {
			animator.SetBool("Enable", false);
        }
    }
    
    /// <summary>
    /// Upon closing deactivate the gameObject.
    /// Set to be called after an animation event.
    /// </summary>
    public void WaitForAnimationToFinish()
    {
        // Acts only while the Enable flag is false, so an animation event fired while the panel is
        // opening does nothing.
        if (!animator.GetBool("Enable"))
        {
            if (!useManager)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
                // A menuToOpen of -1 means the panel closes without the parent manager opening
                // another menu.
                if (menuToOpen != -1)
                {
                    manager.OpenMenu(menuToOpen);
                }
            }
        }
    }
    #region CoroutinePartition
    /// <summary>
    /// Opens the selected manager and closes all others.
    /// </summary>
    /// <returns>The animation.</returns>
    /// <param name="index">Index.</param>
    IEnumerator Animate(int index)
    {
        if(!childMenus.Length.Equals(null))
        {
            // index must be a valid slot that holds a child; an out-of-range index throws before
            // any other child is hidden.
            childMenus[index].gameObject.SetActive(true);
            for (int i = 0; i < childMenus.Length; i++)
            {
                if (childMenus[i] != null && childMenus[i].gameObject.activeSelf)
                {
                    if (i != index)
                        childMenus[i].gameObject.SetActive(false);
                }
            }
        }

        yield return null;
    }

    IEnumerator AnimateAllClose()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("exit");
    }
    #endregion

    public static bool HasParameter(string paramName, Animator animator) {
        // Without a controller there are no parameters to search, so this returns false.
        if (!animator.runtimeAnimatorController)
            return false;
        foreach (AnimatorControllerParameter param in animator.parameters) {
            if (param.name == paramName) return true;
        }
        return false;
    }
}
