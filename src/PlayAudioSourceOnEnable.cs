/*
 * Plays the assigned AudioSource every time this object is enabled.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PlayAudioSourceOnEnable : MonoBehaviour
{
    public AudioSource audioSource;

    private void OnEnable()
    {
        audioSource.Play();
    }
}
