/*
 * On its first enable, reads the final score, awards one tenth of it as bread currency and fills
 * in the score, bread counter and highscore texts. The finished flag limits this to once per
 * component instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreenSeperateScene : MonoBehaviour
{
	public Text scoreText;
	public Text highscoreText;	
	public bool isWin = false;
	public EndScreenBreadCounter endScreenBreadCounter;
	bool finished = false;
	
	void OnEnable ()
	{		
		if (finished) {
			return;
		}
		finished = true;
		int score = 0;
		// Without endScreenStats, a score of 9000 is used. Example: a score of 1234 adds
		// FloorToInt(123.4) = 123 currency.
		if(MiniGameEngine.endScreenStats != null)
		{
			score = MiniGameEngine.endScreenStats.gameoverScore.currentScore;
		}else
		{
			score = 9000;
		}
		PlayerInfo.Instance.AddBreadCurrency(Mathf.FloorToInt(score * .1f));
		Debug.LogError("adding: " +Mathf.FloorToInt(score*.1f));
		scoreText.text = ScoreText.ScoreConvert(score);
		if (endScreenBreadCounter != null) {
			endScreenBreadCounter.SetScore (score);			
		}		
		if (highscoreText != null) {
			// The highscore is always read under the "WhatBreadEndlessLift" key, whatever the
			// current game.
			highscoreText.text = ScoreText.ScoreConvert(MiniGameEngine.GetHighscore ("WhatBreadEndlessLift"));
		}
		bool newHigh = MiniGameEngine.isHighscore;			
		// Scans achievements CurrentGameId*5 to +4 and stops at the first locked one.
		AchievementsP ach = AchievementsP.GetAchievement((AchievementP)(MiniGameEngine.CurrentGameId * 5));
		int i = 0;
		for (i = 0; i < 5; i++) {
			ach = AchievementsP.GetAchievement((AchievementP)(MiniGameEngine.CurrentGameId * 5 + i));

			//found! an achievement that lock, then we can stop
			//how much current game achievements unlocked
			if (!ach.IsUnlocked ()) {
				break;
			}
		}
	}	
}
