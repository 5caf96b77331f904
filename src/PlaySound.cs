/*
 * Plays a UI sound through UIAudioLibrary at volume vol. It picks a random clip from
 * audioClipRandomized when that array has entries, and otherwise uses audioClip. Unless
 * dontAutoPlay is set, each enable clears played so the next Update plays the sound. playOnce
 * allows one playback per enabled period, because OnDisable resets hasPlayed.
 */
using UnityEngine;
public class PlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public AudioClip[] audioClipRandomized;
    public bool dontAutoPlay = false;
    public bool playOnce = false;
    /// <summary>
    /// hasPlayed enforces playOnce, while played stops Update from calling Play again.
    /// </summary>
    private bool hasPlayed = false;
    private bool played = false;
    public float vol = 1.0f;

    public void OnEnable()
    {
        if (dontAutoPlay)
        {
            played = true;
            return;
        }
        played = false;
    }

    void OnDisable()
    {
        hasPlayed = false;
    }

    void Update()
    {
        if (played)
            return;
        Play();
    }
    public void Play()
    {
        if (playOnce)
        {
            if (!hasPlayed)
            {
                hasPlayed = true;
            }
            else
            {
                return;
            }
        }
        // Set before the clips are checked, so a component with no clips is not retried every
        // frame.
        played = true;
        if (audioClipRandomized.Length > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so every index it returns
            // is valid.
            UIAudioLibrary.PlaySound(audioClipRandomized[Random.Range(0, audioClipRandomized.Length)], vol);
        }
        else if (audioClip != null)
        {
            UIAudioLibrary.PlaySound(audioClip, vol);
        }
    }
}
