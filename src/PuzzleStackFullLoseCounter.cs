/*
 * Formats a countdown value and writes it, with a warning colour, to whichever of a UI Text and a
 * TextMesh is assigned; both are updated when both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleStackFullLoseCounter : MonoBehaviour {

    public PuzzlerEngine engine;
    public Text text;
    public TextMesh textMesh;
    public bool clockTime;
    public string prefix;
    public string suffix;
    public bool reverse;

    /// <summary>
    /// In clock mode, 125.7 gives minutes 2 and seconds 5 and shows prefix + "2:05" + suffix. The
    /// text turns red when minutes is 0 or less, unless reverse is set. Otherwise the value is
    /// shown with two decimals, without prefix or suffix, and turns red at 5 or below.
    /// </summary>
    public void UpdateText(float count)
    {
        string convertText;
        Color colorUse = Color.white;
        if(clockTime)
        {
            int minutes = (int)Mathf.Floor(count / 60);
            int seconds = (int)(count % 60);
            if (seconds == 60)
            {
                minutes++;
                seconds = 0;
            }
            convertText = prefix + minutes.ToString("0") + ":" + seconds.ToString("00") + suffix;

            if (!reverse && minutes <= 0)
                colorUse = Color.red;
        }
        else
        {
            convertText = count.ToString("0.00");
            if (count <= 5)
                colorUse = Color.red;
        }

        if (text)
        {
            text.text = convertText;
            text.color = colorUse;
        }

        if(textMesh)
        {
            textMesh.text = convertText;
            textMesh.color = colorUse;
        }
    }
}
