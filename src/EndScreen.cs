/*
 * When enabled, shows the win, tutorial or normal end panel. For non-tutorial endings it freezes
 * time, fills in the score and walks the current game's achievements. While active, Update sets
 * MiniGameEngine.isPaused every frame, and OnDisable restores the time scale and clears the pause.
 */
using UnityEngine;
using UnityEngine.UI;


public class EndScreen : MonoBehaviour
{
	public GameObject tutorialEndscreen;
	public GameObject endscreenNormal;
	public GameObject endscreenWin;
    public PuzzlerEngine engine;

    public static EndScreen current;

    public Text text;
	
	public bool isWin =false;
    public EndScreen()
    {
        current = this;
    }
	void OnEnable ()
	{
		// The win path returns early, so time is not frozen and the score text is not set.
		if (isWin) {
			endscreenWin.SetActive (true);
			endscreenNormal.SetActive (false);
			tutorialEndscreen.SetActive (false);
			return;
		}


		// With no engine assigned, the screen is treated as a non-tutorial end.
		if (engine == null || !engine.IsTutorial()) {			
			Time.timeScale = 0;
			
			if (text != null) {
			    text.text = ScoreText.ScoreConvert(MiniGameEngine.current.score.currentScore);				
			}

			bool newHigh = MiniGameEngine.isHighscore;
			
			// Walks the five achievements of the current game, ids CurrentGameId*5 through
			// CurrentGameId*5+4, and stops at the first locked one.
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

		} else {
			endscreenNormal.SetActive (false);
			tutorialEndscreen.SetActive (true);
		}
	}
	
	void Update ()
	{
		MiniGameEngine.isPaused = true;				

	}
	
	void OnDisable ()
	{
		Time.timeScale = 1;
		MiniGameEngine.isPaused = false;
	}
}
