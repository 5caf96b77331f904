/*
 * Drives one menu panel. When the panel is enabled, it sets the top bar's state unless
 * ignoreTopBar is set. Its public methods open other menus through menuManager, play close
 * animations, and toggle interactivity. ActivateOtherMenu disables input and FinishedOpeningMenu
 * restores it. OnExit decides whether the banner ad is shown.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(Animator))]
public class MenuPanel : MonoBehaviour
{
    public MenuManager menuManager;
    public CanvasGroup canvasGroup;
    public Animator animator;
    public bool ignoreTopBar;
    public bool topBar;

    private void Start()
    {
        // These overwrite any references set in the inspector.
        canvasGroup = GetComponent<CanvasGroup>();
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        if (ignoreTopBar == true)
        {
            return;
        }

        if (TopBarScript.Instance)
        {
            TopBarScript.Instance.EnableDisableTopBar(topBar);
        }
    }

    public void ChangeMenuNumber(int menuNumber)
    {
        // menuManager is never assigned here, so it must be set in the inspector.
        menuManager.OpenMenu(menuNumber);
    }

    public void HideAd()
    {
        if (AdsSystem.Instance)
        {
            AdsSystem.Instance.HideBanner();
        }
    }

    public void CloseAll()
    {
        animator.Play("CloseAll");
    }

    public void ActivateOtherMenu()
    {
        canvasGroup.interactable = false;
    }

    public void PlayParentAnimation()
    {
        // Plays "Close" on menuManager's Animator, not on this panel's.
        menuManager.GetComponent<Animator>().Play("Close");
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void FinishedOpeningMenu()
    {
        canvasGroup.interactable = true;
    }

    public void OnExit()
    {
        if (DisplayBannerAd.DisplayAd)
        {
            if (AdsSystem.Instance)
            {
                AdsSystem.Instance.ShowBanner();
            }
        }
        else
        {
            if (AdsSystem.Instance)
            {
                // Hides the current banner and then requests a new one. Nothing happens if there
                // is no AdsSystem instance.
                AdsSystem.Instance.HideBanner();
                AdsSystem.Instance.RequestBanner();
            }
        }
    }
}
