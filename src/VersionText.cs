/*
 * Shows a prefix, a fixed version string, an optional name and a suffix in whichever text
 * components are assigned. It can also append a frame-rate figure, refreshed once updateInterval
 * seconds of Time.deltaTime have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour
{
    public Text textUI;
    public TextMesh textMesh;
    public GUIText textGUI;

    public string suffix;
    public string preffix;

    public bool addName;
    public bool addFPS;

    private string versionNumber = "v0.16a";
    private string versionName = string.Empty;

    private string resultText = string.Empty;
    public float updateInterval = 0.5f;

    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    public static bool ChangedResolution = false;

    void Start()
    {
        string tempVersionName = versionNumber;
        if (addName)
            tempVersionName += " - " + versionName;

        resultText = preffix + tempVersionName + suffix;

        if (textGUI != null)
            textGUI.text = resultText;
        if (textMesh != null)
            textMesh.text = resultText;

        UpdateText();
        timeleft = updateInterval;

        if (!ChangedResolution)
        {
            ChangedResolution = true;
        }
    }

    void Update()
    {
        if (!addFPS)
            return;

        timeleft -= Time.deltaTime;
        // Adds one per-frame rate scaled by timeScale. For example, 25 frames at deltaTime 0.02
        // and timeScale 1 add 1250, and UpdateText shows 1250 / 25 = 50.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
            UpdateText();
    }

    void UpdateText()
    {
        // display two fractional digits (f2 format)
        float fps = accum / frames;

        // Readings above 60 are shown as 60.
        if (fps >= 60f)
        {
            fps = 60f;
        }

        string resultingFPS = string.Empty;
        // When no frame has been counted, as in the call from Start, 0 / 0 gives NaN and only the
        // version text is shown.
        if(!float.IsNaN(fps))
        {
            resultingFPS = string.Format(" - {0:F2}", fps);
        }
        timeleft = updateInterval;
        accum = 0.0f;
        frames = 0;

        if (textGUI != null)
            textGUI.text = resultText + resultingFPS;
        if (textMesh != null)
            textMesh.text = resultText + resultingFPS;
        if (textUI != null)
            textUI.text = resultText + resultingFPS;
    }
}
