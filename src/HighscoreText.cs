/*
 * Writes a formatted score to any assigned TextMesh or UI Text. On Awake it can show and report
 * the highscore stored under a fixed key.
 */
using UnityEngine;

public class HighscoreText : MonoBehaviour {
	public TextMesh textMesh;
    public TextMesh textMeshSecond;
    public UnityEngine.UI.Text text;
    public UnityEngine.UI.Text textSecond;
    public bool autoShow;
    public bool reportScore;
    public bool addBest = true;
    public string preText = "BEST ";
    /// <summary>
    /// Only the first UI Text gets preText, and only when addBest is set. The other targets show
    /// the bare formatted score.
    /// </summary>
    public void SetScore(float score) {
        string text = ScoreText.ScoreConvert(score);
        if (textMesh != null) {
            textMesh.text = text;
        }
        if (textMeshSecond != null) {
            textMeshSecond.text = text;
        }
        if (this.text != null) {
            this.text.text = (addBest?preText:string.Empty)+text;
        }
        if (textSecond != null) {
            textSecond.text = text;
        }
    }
    /// <summary>
    /// Updates only the two UI Text fields, with no prefix, leaving the TextMesh targets unchanged.
    /// </summary>
    public void SetScoreText(float score) {
        string text =  ScoreText.ScoreConvert(score);
        if (this.text != null) {
            this.text.text = text;
        }
        if (textSecond != null) {
            textSecond.text = text;
        }
    }

    public void Awake() {
        if (autoShow) {

            SetScore(MiniGameEngine.GetHighscore("WhatBreadEndlessLift"));
        }
        if (reportScore) {
            // The stored highscore is converted by ScoreText and truncated to long before being
            // logged and reported to GameCenter.
            Debug.Log("REPORTING SCORE, " + ((long)ScoreText.ScoreConvertFloat(MiniGameEngine.GetHighscore("WhatBreadEndlessLift"))));
            GameCenter.Instance.ReportScore((long)ScoreText.ScoreConvertFloat(MiniGameEngine.GetHighscore("WhatBreadEndlessLift")), "YOUR_LEADERBOARD_ID");
        }
    }
}
