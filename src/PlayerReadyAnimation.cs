/*
 * Toggles whether every button in the buttons array accepts input, forwards a status number to the
 * linked VersusSelectPlayer, and can switch off its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerReadyAnimation : MonoBehaviour
{
    public VersusSelectPlayer selectPlayer;
    public Button[] buttons;

    public void ButtonInteractableTrue()
    {
        foreach (Button item in buttons)
        {
            item.interactable = true;
        }
    }

    public void ButtonInteractableFalse()
    {
        foreach (Button item in buttons)
        {
            item.interactable = false;
        }
    }

    /// <summary>
    /// The number is passed on unchanged; its meaning is decided by
    /// VersusSelectPlayer.UpdateStatus.
    /// </summary>
    public void ChangeStatus(int status)
    {
        selectPlayer.UpdateStatus(status);
    }

    public void DisableAfter()
    {
        this.gameObject.SetActive(false);
    }
}
