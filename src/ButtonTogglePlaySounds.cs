/*
 * Wires click sounds once, in Awake: a Button plays its custom clip, else the cancel sound if
 * isButtonCancel is set, else the confirm sound, while a Toggle plays confirm when it turns on and
 * cancel when it turns off. Nothing is wired if UIAudioLibrary.current is unset at Awake, and a
 * Button takes priority over a Toggle.
 */
using UnityEngine;
public class ButtonTogglePlaySounds : MonoBehaviour {


    public bool isButtonCancel;
    public AudioClip customSound;

    void Awake()
    {
        if (UIAudioLibrary.current)
        {
            if (gameObject.GetComponent<UnityEngine.UI.Button>())
            {
                // A custom clip takes priority over the cancel flag.
                if (customSound)
                {
                gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate { UIAudioLibrary.PlaySound(customSound); });
                }
                else if (isButtonCancel)
                {
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(UIAudioLibrary.PlayCancel);
                }
                else
                {
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(UIAudioLibrary.PlayConfirm);
                }
            }
            else if (gameObject.GetComponent<UnityEngine.UI.Toggle>())
            {
                gameObject.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(delegate (bool isOn)
                {
                    // Reads the toggle's current state rather than the bool argument; after a
                    // value change the two hold the same value.
                    if (gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn)
                    {
                        UIAudioLibrary.PlayConfirm();
                    }
                    else
                    {
                        UIAudioLibrary.PlayCancel();
                    }
                });
            }
        }
    }
	
}
