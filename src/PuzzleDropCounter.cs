/*
 * Counts down a drop timer shown as M:SS. When it runs out, a random piece is added to the board.
 * ResetCounter restarts it and is also run once in Awake. Update shows the time left each frame, pauses
 * the countdown while splash popups are visible, and replays the hurry animation when the time crosses
 * 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleDropCounter : MonoBehaviour
{
    //Counter
    public PuzzleCanvas puzzleCanvas;
    /// <summary>
    /// Zero or negative, the default here, means ResetCounter uses 10 seconds.
    /// </summary>
    public float defaultCounter = -1;
    public GameObject hurryText;
    public Text text;
    float counter = 15;
    

    void UpdateText()
    {
        // 75 seconds formats as "1:15".
        System.TimeSpan t = System.TimeSpan.FromSeconds(counter);
        text.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
    }

    void Awake()
    {
        ResetCounter();
    }

    public void ResetCounter()
    {
        if (hurryText)
        {
            hurryText.GetComponent<Animator>().SetTrigger("Reset");
        }
        if (defaultCounter <= 0)
        {
            counter = 10;
        }
        else
        {
            counter = defaultCounter;
        }
        if (text)
        {
            UpdateText();
        }
    }

    void Update()
    {
        //Return if pop up is visible
        if (puzzleCanvas.engine.puzzlerEngineList != null && puzzleCanvas.engine.puzzlerEngineList.splash != null && puzzleCanvas.engine.puzzlerEngineList.splash.ArePopupsVisible())
        {
            return;
        }

        // The split lets the code above 3 seconds detect the crossing into the last 3 seconds,
        // where the hurry object is restarted.
        if (counter <= 3)
        {
            counter -= Time.deltaTime;
            if (counter <= 0)
            {
                if (hurryText)
                {
                    hurryText.GetComponent<Animator>().SetTrigger("Dropping");
                }
                puzzleCanvas.RandomAdd();
            }
        }
        else
        {
            counter -= Time.deltaTime;
            if (hurryText && counter <= 3)
            {
                // Turning the object off and on again restarts its Animator from the entry state,
                // which replays the hurry animation.
                hurryText.SetActive(false);
                hurryText.SetActive(true);
            }
        }
        if (text)
        {
            UpdateText();
        }
    }

}
