/*
 * Switches between fullscreen menus so that opening one deactivates the others. On enable it
 * either closes every menu or leaves only the default one active, then optionally opens the
 * default through OpenMenu. AllClosed lets other components test whether any menu is showing.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
    
    public bool initialize;
    public int defaultUI;

    public bool pause;

    public GameObject[] fullscreenMenus;

    public bool disableOnInit = true;

    void OnEnable()
    {
        // Null entries are skipped here, in AllClosed and when closing the others.
        for (int i = 0; i < fullscreenMenus.Length; i++)
        {
            if (fullscreenMenus[i] != null)
            {
                if (disableOnInit)
                {
                    fullscreenMenus[i].SetActive(false);
                }
                else
                {
                    if (defaultUI == i)
                    {
                        fullscreenMenus[i].SetActive(true);
                    }
                    else
                    {
                        fullscreenMenus[i].SetActive(false);

                    }
                }

            }
        }



        if (initialize)
            OpenMenu(defaultUI);
    }

    public void OpenMenu(int index)
    {
        // The coroutine body runs up to its yield inside this call, so the switch happens
        // immediately.
        StartCoroutine(Animate(index));
    }


    public bool AllClosed()
    {
        foreach (GameObject go in fullscreenMenus)
        {
            if (go != null)
            {
                if (go.activeSelf)
                {
                    return false;
                }
            }

        }

        // An empty array, or one holding only null entries, counts as all closed.
        return true;
    }
    IEnumerator Animate(int index)
    {
        if (!fullscreenMenus.Length.Equals(null) && !pause)
        {
            // The target opens before the others close, e.g. with A active, OpenMenu(2) turns C on
            // then A off; while pause is set nothing changes.
            fullscreenMenus[index].SetActive(true);

            for (int i = 0; i < fullscreenMenus.Length; i++)
            {
                if (fullscreenMenus[i] != null)
                {
                    if (fullscreenMenus[i].activeSelf)
                    {
                        if (i != index)
                        {
                            if (fullscreenMenus[i].activeSelf)
                            {
                                fullscreenMenus[i].SetActive(false);
                            }

                        }

                    }
                }
            }
        }

        yield return null;
    }
}
