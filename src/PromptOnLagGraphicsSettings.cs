/*
 * Measures frame rate in half-second windows, shows it next to a label, and watches for sustained
 * low frame rate. When the frame rate stays low, it switches graphics to low once and shows an
 * alert. Detection stops for good after one decision, or immediately if visuals are already at
 * level 0. Both cases deactivate the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptOnLagGraphicsSettings : MonoBehaviour {
    public Text textUI;
    public TextMesh textMesh;
    public GUIText textGUI;
    
    public string suffix;
    public string preffix;
    public bool addName = false;
    /// <summary>
    /// Static, so it stays set across scene loads; here it is only set, never read.
    /// </summary>
    public static bool ChangedResolution = false;

    public ComboPopupSystem comboPopupSystem;
    
    /// <summary>
    /// Seconds per measurement window.
    /// </summary>
    public float updateInterval = 0.5F;
    
    private float accum = 0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private string versionNumber = "v0.16a";
    private string versionName = string.Empty;

    private string resultText = string.Empty;
    
    /// <summary>
    /// Grows by deltaTime × 10 on each low reading and resets to 0 on any reading that is paused,
    /// covered by a popup or above 50 fps.
    /// </summary>
    public float longestLowestLag = 0;
    /// <summary>
    /// The best of the low readings since the last reset. It is compared with the limit in Detect.
    /// </summary>
    public float highestFrameRate = 0;
    float lowestAllowedLag = 40;
    float lowestAllowedLagWithBatterySave = 20;
    /// <summary>
    /// Threshold for longestLowestLag. At 30 fps each low window adds about 0.33, so the fourth low
    /// window in a row, roughly 2 s, triggers Detect.
    /// </summary>
    float longestLowestLagLength = 1;

    public GameObject graphicsAlert;

    void Start()
    {
        string text = versionNumber;
        if (addName)
        {
            text += " - " + versionName;
        }
        resultText = preffix + text + suffix;
        if (textGUI != null)
        {
            textGUI.text = resultText;
        }
        if (textMesh != null)
        {
            textMesh.text = resultText;
        }
        UpdateText();

        // The first UpdateText call above runs with no frames counted, so its fps is 0/0 = NaN and
        // the number suffix is left off.
        timeleft = updateInterval;

        if (!ChangedResolution)
        {
            ChangedResolution = true;
        }
    }

    private bool finishedDetecting = false;

    void Update()
    {
		if (GameSettings.GetVisuals() == 0)
		{
            finishedDetecting = true;
            gameObject.SetActive(false);
		}

        if (finishedDetecting)
        {
            return;
        }

        timeleft -= Time.deltaTime;
        // Adds the instant frame rate scaled by time scale. UpdateText divides by frames to
        // average the window.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            UpdateText();
        }
    }

    void UpdateText()
    {
        float fps = accum / frames;
        // Clamped so the display never shows more than 60.
        if (fps >= 60)
        {
            fps = 60;
        }
        string strEnd = string.Empty;

        if (!(float.IsNaN(fps)))
        {
            strEnd = string.Format(" - {0:F2}", fps);
        }

        // Starts a new window; the lag check below receives this window's average.
        timeleft = updateInterval;
        accum = 0.0F;
        frames = 0;
        
        if (textGUI != null)
        {
            textGUI.text = resultText + strEnd;
        }
        if (textMesh != null)
        {
            textMesh.text = resultText + strEnd;
        }
        if (textUI != null)
        {
            textUI.text = resultText + strEnd;
        }

        UpdateLagCheck(fps);
    }

    void UpdateLagCheck(float fps)
    {
        // Readings taken under popups, pauses or a stopped clock do not count, and they clear any
        // streak so far.
        if (comboPopupSystem && comboPopupSystem.IsPopupVisible())
        {
            longestLowestLag = 0;
            highestFrameRate = 0;
            return;
        }

        if (MiniGameEngine.isPaused)
        {
            longestLowestLag = 0;
            highestFrameRate = 0;
            return;
        }

        if (Time.timeScale <= 0)
        {
            longestLowestLag = 0;
            highestFrameRate = 0;
            return;
        }


        // A single good window clears the streak, so only consecutive slow windows can trigger.
        if (fps > 50)
        {
            longestLowestLag = 0;
            highestFrameRate = 0;
            return;
        }

        if (highestFrameRate < fps)
        {
            highestFrameRate = fps;
        }

        //Incrementor
        if (Time.deltaTime > 1)
            return;
        longestLowestLag += Time.deltaTime*10;

        if (textUI != null)
        {
            textUI.text = "fps:"+fps + " highestFrameRate:" + highestFrameRate + " longest:" + longestLowestLag;
        }

        //LAGGED
        if (longestLowestLagLength < longestLowestLag)
        {
            Detect();
        }
    }

    void FinishDetect()
    {
        finishedDetecting = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops detection before deciding, so the decision is made at most once per instance.
    /// </summary>
    void Detect()
    {
        FinishDetect();

        // When GetBattery returns false the limit is 20 fps, otherwise 40. For example, low
        // readings peaking at 35 prompt under the 40 limit but not under the 20 one.
        float fpsLimit = lowestAllowedLag;
        if (!GameSettings.GetBattery())
        {
            fpsLimit = lowestAllowedLagWithBatterySave;
        }

        if (textUI != null)
        {
            textUI.text = "highestFrameRate:"+ highestFrameRate + " fpsLimit:"+ fpsLimit;
        }
        //PROMPT
        if (highestFrameRate < fpsLimit)
        {
            PopupLowGraphics();
        }
    }

    /// <summary>
    /// Changes the setting first, then shows the alert; graphicsAlert must be assigned.
    /// </summary>
    void PopupLowGraphics()
    {
        GameSettings.SetVisualsToLowAuto();
        graphicsAlert.SetActive(true);
    }

}
