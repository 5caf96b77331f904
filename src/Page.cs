/*
 * Reveals a page's sub-panels one at a time. Show hides them all, activates the page and reveals
 * the first. Each ShowNextPanel call activates the next one with a confirm sound, and returns
 * false once all have been shown.
 */
using UnityEngine;
public class Page : MonoBehaviour
{
    public GameObject[] subPanels;
    int currentPanel = 0;

    public bool ShowNextPanel()
    {
        if (currentPanel >= subPanels.Length)
        {
            return false;
        }
        // A null entry is skipped silently but still uses up a step.
        if (subPanels[currentPanel])
        {
            subPanels[currentPanel].SetActive(true);
            UIAudioLibrary.PlayConfirm();
        }
        currentPanel++;
        return true;
    }
    public void Show()
    {
        foreach(GameObject g in subPanels)
        {
            if (g)
                g.SetActive(false);
        }
        gameObject.SetActive(true);
        currentPanel = 0;
        ShowNextPanel();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
