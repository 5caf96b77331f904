/*
 * Types a Text component's message out letter by letter on unscaled real time, with a beep per
 * step and a longer beep at the end. StartType resets the counters, Update turns elapsed time into
 * a letter count, and AnimateText reveals that many letters, pausing after sentence punctuation.
 * The unrevealed rest stays in the string with a transparent colour, so the layout does not shift
 * as letters appear. SkipToNextText shows the whole message and stops; it also runs on disable and
 * whenever letterPause is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoType : MonoBehaviour {

    public bool autoPlay = true;		//Auto start de animation
    public bool ingame = false;         //If true, do not pause per dots and question marks
    public AudioClip sound;				//sound to play, per tick

    public float letterPause = 0.05f;	//Time per character

    private float firstPlayDelay = 0.5f;	// Delay preceeding character animation

    private string message;				//message
    private bool running = false;
    private bool animateOnEnable;		//Rendundant variable

    public bool preloadedMessage = false;	//isi message constant?

    public Animator animator;
    public bool techy;                              // If true, do not show alrady animated string
    public SceneSwitchAnimation sceneSwitchAnimation;


    /// <summary>
    /// Real time before which no letters are added. Zero means typing has not yet begun.
    /// </summary>
    private float waitTill = 0;
    private int lettersShown;


    void Awake() {
        if (preloadedMessage) {
            message = gameObject.GetComponent<Text>().text;
        }
    }

    //  Set new message for animation
    public void ChangeMessage(string newMessage) {
        message = newMessage;
        gameObject.GetComponent<Text>().text = string.Empty;
    }

    //  Start animation
    public void StartType() {
        gameObject.GetComponent<Text>().text = string.Empty;
        running = true;
        waitTill = 0;
        lettersShown = 0;
    }

    //  (finish) Skip to last frame of animation
    public void SkipToNextText() {
        gameObject.GetComponent<Text>().text = message;
        running = false;
    }

    // Clear message
    public void Clear() {
        gameObject.GetComponent<Text>().text = string.Empty;
    }

    void OnEnable() {
        if (autoPlay) {
            StartType();
        }
        if (letterPause <= 0) {
            SkipToNextText();
        }
    }

    /// <summary>
    /// Disabling in the middle of typing leaves the full message in place, not a partial one.
    /// </summary>
    void OnDisable() {
        SkipToNextText();
    }

    void Update() {
        if (letterPause <= 0) {
            SkipToNextText();
        }
        //  This section handles the animations timing. It uses the realtimeScriptsince startup, so it is timescale independent
        if (!running) {
            return;
        }
        // The first running frame only schedules the start, firstPlayDelay seconds ahead.
        if (waitTill <= 0) {
            waitTill = Time.realtimeSinceStartup + firstPlayDelay;
            return;
        }
        if (Time.realtimeSinceStartup < waitTill) {
            return;
        }
        if (lettersShown >= message.Length) {
            return;
        }
        // Catches up when a frame is longer than one letter: with letterPause 0.05 and 0.12 s past
        // waitTill, round(2.4) gives 2 letters.
        int showHowMany = Mathf.RoundToInt((Time.realtimeSinceStartup - waitTill) / letterPause);
        AnimateText(showHowMany);
    }

    //  This is the main bit. if you want to modify the animation, do it in this function
    private void AnimateText(int showHowMany) {
        bool rest = false;

        // Each call reveals at least one letter, and every letter pushes waitTill one letterPause
        // past now.
        if (showHowMany <= 0) showHowMany = 1;
        for (int i = 0; i < showHowMany; i++) {
            waitTill = Time.realtimeSinceStartup + letterPause;
            lettersShown++;
            // A newline is passed over without stopping, unless it is the last character.
            if (message.ToCharArray()[lettersShown - 1] == '\n' && lettersShown < message.Length)
                continue;

            if (lettersShown >= message.Length) {
                running = false;

                UIAudioLibrary.PlayTalkBeepEnd(); //play final beep that lasts longer

                if (sceneSwitchAnimation) {
                    sceneSwitchAnimation.DontWaitForButton();
                }
                break;
                //Instantly finish animation
            } else {
                if (!ingame) {
                    if (message.ToCharArray()[lettersShown - 1] == '.' ||
                        message.ToCharArray()[lettersShown - 1] == '?' ||
                     message.ToCharArray()[lettersShown - 1] == '!') {

                        // In a run such as "?!" or "..." only the last mark pauses. The extra 0.5
                        // s and the break end this call early.
                        if (message.ToCharArray().Length > lettersShown &&
                            (message.ToCharArray()[lettersShown] == '.' ||
                            message.ToCharArray()[lettersShown] == '?' ||
                            message.ToCharArray()[lettersShown] == '!'))
                            continue;

                        waitTill += 0.5f;
                        rest = true;
                        break;
                    }
                }

            }
        }



        string full = string.Empty;

        if (running) {
            UIAudioLibrary.PlayTalkBeep();
        }
        else {
            // When typing has finished, the plain message is shown with no colour tags.
            gameObject.GetComponent<Text>().text = message;
            return;
        }

        full = message;

        int blank = 3;
        blank = 0;
        // In techy mode the last revealed letter is swapped for a random symbol. A punctuation
        // rest shows that letter plainly instead.
        if (techy) {
            blank = 1;
        }


        if (rest) {
            blank = 0;
        }

        if (lettersShown - blank < 0) {
            blank -= lettersShown;
        }

        string animatedString = string.Empty;

        if (lettersShown - blank < 0) {
            animatedString = "<color=#888888>" + full.Substring(0, lettersShown) + "</color>";
            animatedString += "<color=#FF000000>" + full.Substring(lettersShown) + "</color>";
        }
        else {
            animatedString = full.Substring(0, lettersShown - blank);

            for (int y = blank; y > 0; y--) {
                string opa = "CCCCCC";
                switch (y) {
                    case 3:
                        opa = "FFFFFFAA";
                        break;
                    case 2:
                        opa = "FFFFFF88";
                        break;
                    case 1:
                        opa = "FFFFFF44";
                        break;
                }

                if (techy) {
                    animatedString += TechyRandomizer();
                }
                else {
                    animatedString = animatedString + "<color=#" + opa + ">";
                    animatedString += full.Substring((lettersShown - y), 1);
                    animatedString += "</color>";
                }
            }

            // The remaining text is drawn fully transparent, so line wrapping already matches the
            // finished message.
            animatedString += "<color=#FF000000>" + full.Substring(lettersShown) + "</color>";
        }

        


        
        gameObject.GetComponent<Text>().text = animatedString;
    }

    public string TechyRandomizer() {
        // The integer range is 0 to 3, and 0 falls through to the default underscore.
        switch (Random.Range(0,4)) {
            default:
                return "_";
            case 1:
                return "#";
            case 2:
                return "%";
            case 3:
                return "@";
        }
        
    }
}
