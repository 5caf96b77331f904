/*
 * Plays UI sound effects through the AudioSource on this object. The static current field points
 * at the most recently constructed or enabled instance, and every static helper does nothing when
 * it is null. All playback also requires the sound setting, and voice clips additionally require
 * the voice setting.
 */
using UnityEngine;

public class UIAudioLibrary : MonoBehaviour {
	
    public static UIAudioLibrary current;
    /// <summary>
    /// Real time of the latest talk-beep request, unaffected by timeScale; -10 before any request.
    /// </summary>
    static float lastBeep = -10;
	
    public AudioClip audioConfirm;
    public AudioClip audioCancel;
	public AudioClip audioTransition;
	public AudioClip audioTransitionEnd;
	
	public AudioClip audioTalkBeep;
	public AudioClip audioTalkBeepEnd;

    public AudioClip audioNotAllowed;

	public UIAudioLibrary () {
		current = this;
	}
	
	public void OnEnable() {
		current = this;
	}
	
	public static void PlayConfirm() {
		if (current != null) current.PlayConfirmManual();
	}

    public static void PlayCancel()
    {
        if (current != null) current.PlayCancelManual();
	}

    public static void PlayVoiceClip(AudioClip clip)
    {
        if (GameSettings.GetVoice() && current != null)
        {
            // Voice volume is 0.4 plus PlayVoice.volume, e.g. 0.6 when that value is 0.2.
            current.PlaySoundManual(clip,0.4f+PlayVoice.volume);
        }
    }

    public static void PlaySound(AudioClip clip)
    {
        if (current != null)
        {
            current.PlaySoundManual(clip);
        }
    }

    public static void PlaySound(AudioClip clip,float vol)
    {
        if (current != null)
        {
            current.PlaySoundManual(clip,vol);
        }
    }

	public static void PlayTransition()
    {
        // Transition sounds go through the clip-checking path, so an unassigned clip is silently
        // skipped.
        if (current != null) current.PlaySoundManual(current.audioTransition);
	}

    public static void PlayTransitionEnd()
    {
        if (current != null) current.PlaySoundManual(current.audioTransitionEnd);
	}
	
	public static void PlayTalkBeep ()
    {
		// Recorded even when no beep clip is assigned.
		lastBeep = Time.realtimeSinceStartup;
        if(current!=null && current.audioTalkBeep!=null)
        {
            current.PlaySoundManual(current.audioTalkBeep,0.2f);
        }
    }

    public static void PlayTalkBeepEnd()
    {

        if (current != null && current.audioTalkBeepEnd != null)
        {
            current.PlaySoundManual(current.audioTalkBeepEnd,0.4f);
        }
    }

    public static void PlayNotAllowed()
    {

        if (current != null && current.audioNotAllowed != null)
        {
            current.PlaySoundManual(current.audioNotAllowed,0.2f);
        }
    }

    public void PlayConfirmManual()
    {
        // Confirm plays at 0.7 volume scale; GetComponent looks up the AudioSource on every call,
        // so one must sit on this GameObject.
        if(GameSettings.GetSound())
            GetComponent<AudioSource>().PlayOneShot(audioConfirm,0.7f);
    }

    public void PlayCancelManual()
    {
        if (GameSettings.GetSound())
            GetComponent<AudioSource>().PlayOneShot(audioCancel);
    }

	public void PlaySoundManual(AudioClip clip)
    {
        // Unity's bool conversion skips null or destroyed clips.
        if (GameSettings.GetSound() && clip)
            GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlaySoundManual(AudioClip clip,float volume)
    {
        if (GameSettings.GetSound() && clip)
            GetComponent<AudioSource>().PlayOneShot(clip,volume);
    }
}
