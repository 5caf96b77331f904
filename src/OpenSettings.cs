/*
 * Button hooks for the pause and settings UI. They may play the assigned voice clip and set an
 * upsell caption, then open the settings panel through SettingsUI and its animator, or open a
 * popup through PopupSystem. Each optional field is checked before use, so the buttons work
 * without a voice clip or caption assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenSettings : MonoBehaviour
{
    public AudioClip pauseVoice;
    public Text upsellText;
    public void Open()
    {
        if(pauseVoice)
            UIAudioLibrary.PlayVoiceClip(pauseVoice);
        SettingsUI.Instance.OpenSettings();
        // Plays the animator state named Open. Close plays the state named Close, so both states
        // must exist on that animator.
        SettingsUI.Instance.animator.Play("Open");
    }

    public void Close()
    {
        SettingsUI.Instance.animator.Play("Close");
    }

    /// <summary>
    /// Static version for callers that hold no reference to this component. It plays no voice clip.
    /// </summary>
    public static void OpenStatic()
    {
        SettingsUI.Instance.OpenSettings();
        SettingsUI.Instance.animator.Play("Open");
    }

    public void OpenCredits()
    {
        CallStateManager.Instance.creditsPopup.SetActive(true);
    }
    public void OpenIngameCharacterSelect()
    {
        SettingsUI.Instance.OpenIngameCharacterSelect();
    }
    public void OpenIngameUpgrade()
    {
        SettingsUI.Instance.OpenIngameUpgrade();
    }
    public void OpenIngamePopupCharacterSelect()
    {
        if(upsellText)
            upsellText.text = "CHARACTER TAPPED";
        if (pauseVoice)
            UIAudioLibrary.PlayVoiceClip(pauseVoice);
        PopupSystem.Instance.Open(Popups.InGameCharacter);
    }
    public void OpenIngamePopupUpgrade()
    {
        if (upsellText)
            upsellText.text = "SEE MORE BREADS";
        if (pauseVoice)
            UIAudioLibrary.PlayVoiceClip(pauseVoice);
        PopupSystem.Instance.Open(Popups.InGameUpgrades);
    }
    /// <summary>
    /// Opens the same upgrades popup as OpenIngamePopupUpgrade and differs only in the caption.
    /// </summary>
    public void OpenIngamePopupUpgradeNoMoreHold()
    {
        if (upsellText)
            upsellText.text = "NO MORE HOLDS";
        if (pauseVoice)
            UIAudioLibrary.PlayVoiceClip(pauseVoice);
        PopupSystem.Instance.Open(Popups.InGameUpgrades);
    }

}
