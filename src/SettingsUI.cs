/*
 * The settings panel, on an object that stays active; its animator's Open and Close states bring the
 * panel in and out. Each Open method shows one of its pages and hides the others: OpenSettings the
 * settings page (its callers in OpenSettings.cs then play Open), OpenIngameCharacterSelect and
 * OpenIngameUpgrade the in-game pages, and play Open themselves since their caller does not.
 */
using UnityEngine;

public class SettingsUI : MonoBehaviour
{
    protected static SettingsUI instance;
    public static SettingsUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsUI>();
            }
            return instance;
        }
    }

    public Animator animator;
    //pages: 0 settings, 1 in-game character select, 2 in-game upgrades
    public GameObject[] pages;

    public void OpenSettings()
    {
        ShowPage(0);
    }

    public void OpenIngameCharacterSelect()
    {
        ShowPage(1);
        animator.Play("Open");
    }

    public void OpenIngameUpgrade()
    {
        ShowPage(2);
        animator.Play("Open");
    }

    void ShowPage(int page)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i] != null)
            {
                pages[i].SetActive(i == page);
            }
        }
    }
}
