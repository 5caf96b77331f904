/*
 * Disables the assigned AudioSource every frame, undoing any re-enable by the next frame.
 */
using UnityEngine;

public class TurnOffAudioOnEnable : MonoBehaviour {

    public AudioSource audioSource;
    void Update()
    {
        if(audioSource!=null)
        {
            audioSource.enabled = false;
        }
    }
}
