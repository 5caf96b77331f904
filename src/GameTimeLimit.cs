/*
 * Counts down a 180-second limit shown on a UI Text as m:ss. When time runs out, it disables
 * itself and punishes the player through MiniGameEngine.current.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimeLimit : MonoBehaviour {
    public TextMesh textMesh;
    public Text text;
    public static bool Pause = false;
	private Color runningColor;
    private float timeLimit = 180;
    public Color pauseColor = Color.black;

	void Start() {
		runningColor = text.color;
	}

    void Update()
    {
        // While the static Pause is set, the countdown stops and the text takes pauseColor.
        if (Pause)
        {
			text.color = pauseColor;
			return;
		}
		text.color = runningColor;

        timeLimit -= Time.deltaTime;
        if (timeLimit <= 0)
        {
            enabled = false;
            MiniGameEngine.current.PunishPlayer();
        }
        else
        {
            System.TimeSpan time = System.TimeSpan.FromSeconds(timeLimit);
            // Example: 75.4 seconds left gives 1 minute 15 seconds, shown as 1:15.
            string str = string.Format("{0:D1}:{1:D2}",  time.Minutes, time.Seconds);
            text.text = str;
        }
    }
}
