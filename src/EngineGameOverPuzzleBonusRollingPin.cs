/*
 * Ends a puzzle round and returns to the "Intro" scene. GameOver runs once, guarded by the
 * engine's gameEnded flag: it clears the board, plays sounds, moves the camera, updates the ad and
 * analytics counters, reports the mission result and starts CountDownGameOver. That coroutine
 * waits for the board, camera and combos to settle. It then pushes the columns up and scores top
 * tiles until the board is empty, nothing more is removed or skip is set, and calls EndGame.
 * EndGame records the result in the static fields and switches scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EngineGameOverPuzzleBonusRollingPin : EngineGameOver
{
	#region member variables
	public PuzzlerEngine		puzzlerEngine;
	public PuzzleTileDestroyer	changeDestroyer;
	public Camera				tableCamera;
	public AudioClip			gameOverClipWin;
	public AudioClip			gameOverClipYouLose;
	public AudioClip			gameOverClip;
	/// <summary>
	/// Static, so the value is still readable after the Intro scene loads; EndGame sets it from
	/// gameOverState, but only when a SceneSwitchAnimation instance exists.
	/// </summary>
	public static GameOverState	gameState = GameOverState.LoseTime;
	public GameObject 			paperBag;
	public GameObject[] disableOnFall;
	public PuzzlePushMover 		pushMover;
	/// <summary>
	/// When true, the scoring loop in CountDownGameOver stops at its next check, or never starts.
	/// </summary>
	public bool					skip;
	/// <summary>
	/// Set true by EndGame; nothing in this class resets it.
	/// </summary>
	public static bool			gameJustEnded = false;
	#endregion

	public override void GameOver()
	{
		// A second call returns here, so the coroutine is not started again and the mission is not
		// reported twice.
		if (puzzlerEngine.gameEnded)
			return;
		// Swapped in before the board is cleared and left in place for the rest of the end
		// sequence.
		puzzlerEngine.puzzleCanvas.puzzlePieceDestroyer = changeDestroyer;

		if(paperBag)
			paperBag.SetActive(false);
		puzzlerEngine.puzzleCanvas.DestroyAllDontCheck();
		puzzlerEngine.puzzleCanvas.AllowTileAddBelow = false;
		// Set before anything else can call GameOver again; this is the flag the guard above
		// checks.
		puzzlerEngine.gameEnded = true;
		// The coroutine runs up to its first wait right away, so its first HidePraise and
		// TileAddAllowed check happen before the sounds and reporting below.
		StartCoroutine(CountDownGameOver());
		switch (gameOverState)
		{
			case GameOverState.Win:
				if (gameOverClipWin != null)
					UIAudioLibrary.PlaySound(gameOverClipWin);
				
				puzzlerEngine.cameraSystem.ChangeCameraPoint("gameover");

				// A win adds one, and both loss branches reset it to 0, so within this class it
				// counts finished missions since the last loss.
				AdsSystem.Instance.missionFinishedCounter ++;

				AnalyticsSystem._missionsFinished++;

				// The third argument is true only on a win; the loss branches pass false with the
				// reason "timeOver" or "fullTable" instead of an empty string.
				AnalyticsSystem.Instance.ReportMission(MissionSystem.Instance.missionSet.missionId,
                                          MissionSystem.Instance.missionSet.isTutorial,
				                                       true,
                                          false,
                                          AnalyticsSystem.usedFreeReset,
                                          PlayerInfo.Instance.GetStarsAchievedOnMission(
                                              MissionSystem.Instance.missionSet.missionId),
                                          puzzlerEngine.puzzleCanvas.GetCurrentMissionTime(),
                                          string.Empty);
				break;
			case GameOverState.LoseTime:
				if (gameOverClipYouLose != null)
					UIAudioLibrary.PlaySound(gameOverClipYouLose);
				UIAudioLibrary.PlaySound(gameOverClip);
				puzzlerEngine.cameraSystem.ChangeCameraPoint("gameover Lose Time");
				AdsSystem.Instance.missionFinishedCounter = 0;

				AnalyticsSystem._missionsFailed++;

				AnalyticsSystem.Instance.ReportMission(MissionSystem.Instance.missionSet.missionId,
				                                       MissionSystem.Instance.missionSet.isTutorial,
				                                       false,
				                                       false,
				                                       AnalyticsSystem.usedFreeReset,
				                                       PlayerInfo.Instance.GetStarsAchievedOnMission(
					MissionSystem.Instance.missionSet.missionId),
				                                       puzzlerEngine.puzzleCanvas.GetCurrentMissionTime(),
				                                       "timeOver");
				break;
			// Every state other than Win and LoseTime lands here and is reported with the reason
			// "fullTable".
			default:
				UIAudioLibrary.PlaySound(gameOverClipYouLose);
				UIAudioLibrary.PlaySound(gameOverClip);
				puzzlerEngine.cameraSystem.ChangeCameraPoint("gameover Lose");
				AdsSystem.Instance.missionFinishedCounter = 0;

				AnalyticsSystem._missionsFailed++;

				AnalyticsSystem.Instance.ReportMission(MissionSystem.Instance.missionSet.missionId,
				                                       MissionSystem.Instance.missionSet.isTutorial,
				                                       false,
				                                       false,
				                                       AnalyticsSystem.usedFreeReset,
				                                       PlayerInfo.Instance.GetStarsAchievedOnMission(
					MissionSystem.Instance.missionSet.missionId),
				                                       puzzlerEngine.puzzleCanvas.GetCurrentMissionTime(),
				                                       "fullTable");
                break;
		}

	}

	/// <summary>
	/// Each wait polls once per frame, so the sequence adapts to however long the animations take
	/// rather than using fixed delays.
	/// </summary>
	public IEnumerator  CountDownGameOver()
	{

		puzzlerEngine.comboPopupSystem.HidePraise();
		// Three waits happen in order: until tiles may be added again, then until the camera move
		// finishes, then until no combo is running; HidePraise repeats after each one to hide any
		// praise shown meanwhile.
		while (!puzzlerEngine.puzzleCanvas.TileAddAllowed())
		{
			yield return new WaitForEndOfFrame();
		}
		while (!puzzlerEngine.cameraSystem.IsFinished())
		{
			yield return new WaitForEndOfFrame();
		}
		puzzlerEngine.comboPopupSystem.HidePraise();
		while (puzzlerEngine.puzzleCanvas.runningCombo > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		puzzlerEngine.comboPopupSystem.HidePraise();

		// An empty board skips the push; otherwise the push mover is sped up each frame until some
		// column reaches the top.
		if (!puzzlerEngine.puzzleCanvas.AllColumnIsEmpty() && !puzzlerEngine.puzzleCanvas.AColumnTouchTheTop())
		{
			while (!puzzlerEngine.puzzleCanvas.AColumnTouchTheTop())
			{
				pushMover.MoveSpeedUp();

				yield return new WaitForEndOfFrame();
			}
		}
		puzzlerEngine.comboPopupSystem.HidePraise();

		// Two shakes one second apart, whatever the outcome.
		puzzlerEngine.cameraSystem.GameoverShake();
		yield return new WaitForSeconds(1f);
		puzzlerEngine.cameraSystem.GameoverShake();
		if (!puzzlerEngine.puzzleCanvas.AllColumnIsEmpty())
		{
			// Each pass scores the top tiles. It waits for the combo popup to close and pushes the
			// columns up again, then repeats. It ends when a pass removes nothing, the board is
			// empty or skip is set.
			while (!skip)
			{
				bool destroyedAtile = puzzlerEngine.puzzleCanvas.RemoveAndScoreAllTopTiles();
				if (!destroyedAtile)
					break;

				while (puzzlerEngine.comboPopupSystem.IsPopupVisible())
				{
					yield return new WaitForEndOfFrame();
				}
				if (puzzlerEngine.puzzleCanvas.AllColumnIsEmpty())
					break;
				if (!puzzlerEngine.puzzleCanvas.AColumnTouchTheTop())
				{
					while (!puzzlerEngine.puzzleCanvas.AColumnTouchTheTop())
					{
						pushMover.MoveSpeedUp();

						yield return new WaitForEndOfFrame();
					}
				}
				yield return new WaitForEndOfFrame();
			}
		}
		yield return new WaitForSeconds(1f);
		// Only a win closes the table. After 0.1 s it hides the disableOnFall objects, skipping
		// null entries, then waits 1.9 s and shakes, which adds 2 s before EndGame.
		if (gameOverState == GameOverState.Win)
		{
			puzzlerEngine.puzzleCanvas.table.CloseTable();
			yield return new WaitForSeconds(0.1f);
			foreach(GameObject go_ in disableOnFall)
				if (go_)
					go_.SetActive(false);
			
			
			yield return new WaitForSeconds(1.9f);
			puzzlerEngine.cameraSystem.GameoverShake();
		}

		EndGame();
    }

    /// <summary>
    /// Ends the game and switches to the intro scene
    /// </summary>
    public void EndGame()
    {
	    // The saved game is cleared after the engine ends, so no finished round is left to resume.
	    puzzlerEngine.EndGame();
		puzzlerEngine.puzzleCanvas.puzzleSaveSystem.ClearSavedGame();

		gameJustEnded = true;
		// Without a SceneSwitchAnimation instance, Intro loads directly and gameState keeps its
		// previous value.
		if (SceneSwitchAnimation.Instance != null)
		{
			SceneSwitchAnimation.Instance.animate = true;
			// Win passes 3 and both loss kinds pass 4 to ChangeScene; any state that is neither
			// Win nor LoseTime is stored as Lose.
			int indexType = 0;
			switch (gameOverState)
			{
				case GameOverState.Win:
				{
					gameState = GameOverState.Win;

					indexType = 3;
					break;
				}
				case GameOverState.LoseTime:
				{
					gameState = GameOverState.LoseTime;

					indexType = 4;
					break;
				}
				default:
				{
					gameState = GameOverState.Lose;

					indexType = 4;
					break;
				}
			}

			SceneSwitchAnimation.Instance.ChangeScene("Intro", indexType);
		}
		else
			Application.LoadLevel("Intro");
	}

}
