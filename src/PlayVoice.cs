/*
 * Works like PlaySound but for voice lines. These play only while GameSettings.GetVoice is on, and
 * louder: vol plus 1 for a random clip, or vol plus the shared static volume for the single clip.
 * With playOnce, enabling never clears played, so after the first playback the line never
 * auto-plays again.
 */
using UnityEngine;
public class PlayVoice : MonoBehaviour
{
    public AudioClip audioClip;
    public AudioClip[] audioClipRandomized;
    public bool dontAutoPlay = false;
    private bool played = false;
    public static float volume = 1.5f;
    public bool playOnce = false;
    public float vol = 1.0f;

    public void OnEnable()
    {
        if (dontAutoPlay)
        {
            played = true;
            return;
        }
        if (!playOnce)
            played = false;
    }

    void Update()
    {
        if (played)
            return;
        Play();
    }
    public void Play()
    {
        // Marked as played even when voice is off, so a muted line is skipped rather than played
        // later when voice is turned back on.
        played = true;
        if (audioClipRandomized.Length > 0)
        {
            if (GameSettings.GetVoice())
                UIAudioLibrary.PlaySound(audioClipRandomized[Random.Range(0, audioClipRandomized.Length)], vol + 1.0f);
        }
        else if (audioClip != null && GameSettings.GetVoice())
        {
            UIAudioLibrary.PlaySound(audioClip, vol + volume);
        }
    }
}
