/*
 * Every time this object is enabled, switches the music player to the alert music named
 * alertCondition.
 */
using UnityEngine;

public class SetAlertMusicOnEnable : MonoBehaviour {

    public string alertCondition;
    public MusicPlayer musicPlayer;

    void OnEnable()
    {
        musicPlayer.SetAlertMusic(alertCondition);
    }
}
