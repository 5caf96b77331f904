using UnityEngine;
using Xunit;

public class TemplateTests : GameTest
{
	static void OpenGameSelect()
	{
		Host.LoadScene(Scenes.GameSelect);
		Host.Frame();
	}

	static string AwardCount
	{
		get { return Find("Awards/awardAmountText").GetComponent<TextMesh>().text; }
	}

	static GameObject Award(AchievementP achievement, string part)
	{
		return Find("Awards/" + achievement + "/" + part);
	}

	// The select menu's Play on the first game, its intro shown for 2 s.
	static MiniGameEngine OpenFirstGame()
	{
		OpenGameSelect();
		return PlaySelectedGame();
	}

	static MiniGameEngine PlaySelectedGame()
	{
		Host.Click(Object.FindObjectOfType<GameSelectButton>().gameObject);
		Host.Frames(10);
		Host.Run(2f);
		return Object.FindObjectOfType<MiniGameEngine>();
	}

	static void Tap()
	{
		Host.Mouse(true, Vector3.zero);
		Host.Frame();
		Host.Mouse(false, Vector3.zero);
	}

	// Played by the pointer: onto a gem, then into a rock, to the end screen.
	static void PlayToTheEnd(MiniGameEngine engine)
	{
		Steer<CollectableTemplate>(() => engine.score.currentScore > 0);
		Steer<EnemyTemplate>(() => engine.gameEnded);
		Host.Frame();
	}

	// A swipe to the left across the strip, let go while still moving: the strip runs on to the next game.
	static void Swipe()
	{
		for (int x = 1000; x >= 80; x -= 184)
		{
			Host.Mouse(true, new Vector3(x, 960, 0));
			Host.Frame();
		}
		Host.Mouse(false, new Vector3(80, 960, 0));
		Host.Frames(30);
	}

	static void BackFromTheEndScreen(MiniGameEngine engine)
	{
		Host.Click(engine.endScreen.endscreenNormal.transform.Find("Back").gameObject);
		Host.Frames(2);
	}

	[Fact]
	public void L1_AchievementReachesItsQuotaUnlocksIsKeptAndTheWallCountsIt()
	{
		AchievementsP.AddToAchievement(60, AchievementP.GAME1_SCORE_100_POINTS, false);
		OpenGameSelect();
		Assert.Equal("0/36", AwardCount);
		Assert.False(Award(AchievementP.GAME1_SCORE_100_POINTS, "newIcon").activeSelf);
		Assert.Equal("60/100", Object.FindObjectOfType<GameSelectButton>().missionProgressText.text);
		AchievementsP.AddToAchievement(40, AchievementP.GAME1_SCORE_100_POINTS, false);
		Host.Frame();
		Assert.Equal("1/36", AwardCount);
		Assert.True(Award(AchievementP.GAME1_SCORE_100_POINTS, "unlockText").activeSelf);
		Assert.True(Award(AchievementP.GAME1_SCORE_100_POINTS, "newIcon").activeSelf);

		Host.Restart();
		OpenGameSelect();
		Assert.Equal("1/36", AwardCount);
		Assert.Equal(100, AchievementsP.GetAchievement(AchievementP.GAME1_SCORE_100_POINTS).GetCurrentValue());
		Assert.True(Award(AchievementP.GAME1_SCORE_100_POINTS, "newIcon").activeSelf);
		Assert.False(Award(AchievementP.GAME1_BASH_200_EELS, "unlockText").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void L2_MenuShowsItsStarsASwipeChoosesALaterGamePlayedToItsEndScreenAndBackALockedOneLoadsNothing()
	{
		AchievementsP.SetToAchievement(100, AchievementP.GAME1_SCORE_100_POINTS, false);
		OpenGameSelect();
		GameSelectButton play = Object.FindObjectOfType<GameSelectButton>();
		Assert.Equal("Eels", play.gameTitleText.text);
		Assert.Equal("1/30", play.starCountText.text);
		Assert.True(play.missionStarsFull[0].gameObject.activeSelf);
		Assert.False(play.missionStarsFull[1].gameObject.activeSelf);
		Assert.Equal("Bash 200 eels", play.missionDescriptionText.text);
		Assert.Equal("0/200", play.missionProgressText.text);

		Swipe();
		Assert.Equal("Cliffs", play.gameTitleText.text);
		Assert.False(play.missionStarsFull[0].gameObject.activeSelf);

		MiniGameEngine engine = PlaySelectedGame();
		Assert.Equal("Cliffs", Host.ActiveScene);
		Assert.Equal(3, Application.loadedLevel);
		Tap();
		PlayToTheEnd(engine);
		Assert.Equal("$0.01", engine.hud.scoreText.text.text);
		Assert.Equal("BEST $0.01", engine.hud.highscoreText.text.text);
		Assert.True(engine.endScreen.gameObject.activeSelf);
		Assert.Equal("$0.01", engine.endScreen.text.text);
		Assert.Equal(0, Time.timeScale);

		BackFromTheEndScreen(engine);
		Assert.Equal(Scenes.GameSelect, Host.ActiveScene);
		Assert.Equal(1, Time.timeScale);

		// A locked game shows hidden and a tap on it loads nothing.
		play = Object.FindObjectOfType<GameSelectButton>();
		Swipe();
		Swipe();
		Swipe();
		Assert.Equal("Giant", play.gameTitleText.text);
		Assert.False(play.GetComponent<Renderer>().enabled);
		Host.Click(play.gameObject);
		Host.Frames(10);
		Assert.Equal(Scenes.GameSelect, Host.ActiveScene);
		NoScriptErrors();
	}

	[Fact]
	public void L3_SpawnerSpawnsAsTheCameraClimbsAKeySendsItsMessageAndThePlayerCollectsAndDies()
	{
		MiniGameEngine engine = OpenFirstGame();
		GenericSpawnerSystem spawner = Object.FindObjectOfType<GenericSpawnerSystem>();
		GameObject player = GameObject.FindWithTag("Player");
		Assert.Equal(0, spawner.spawnCount);

		Tap();
		Host.Frame();
		Assert.True(engine.startGame);
		Assert.Equal(1, spawner.spawnCount);
		Host.Run(1.5f);
		Assert.Equal(1, spawner.spawnCount);
		Host.Run(0.3f);
		Assert.Equal(2, spawner.spawnCount);

		float speed = engine.speedLevel;
		Host.Key(KeyCode.Space, true);
		Host.Frame();
		Assert.Equal(speed + 1, engine.speedLevel);
		Assert.Equal("Speed " + (speed + 1), engine.hud.speedText.text);

		Steer<CollectableTemplate>(() => engine.score.currentScore > 0);
		Assert.Equal(1, engine.score.currentScore);
		Assert.True(player.activeSelf);
		Steer<EnemyTemplate>(() => engine.gameEnded);
		Assert.False(player.activeSelf);
		Assert.Equal(0, engine.life);
		NoScriptErrors();
	}

	// A game's tasks are done in order (the menu's stars fill from the left): a later task counts once the one before
	// it is unlocked, unless forced.
	[Fact]
	public void L1_LaterTaskCountsOnlyAfterTheTaskBeforeIt()
	{
		AchievementsP.AddToAchievement(AchievementP.GAME2_AVOID_50_ROCKS);
		AchievementsP.SetToAchievement(10, AchievementP.GAME2_AVOID_25_BIRDS_IN_1_GAME, false);
		Assert.Equal(0, AchievementsP.GetAchievement(AchievementP.GAME2_AVOID_50_ROCKS).GetCurrentValue());
		Assert.Equal(0, AchievementsP.GetAchievement(AchievementP.GAME2_AVOID_25_BIRDS_IN_1_GAME).GetCurrentValue());
		AchievementsP.AddToAchievement(3, AchievementP.GAME2_AVOID_50_ROCKS, true);
		Assert.Equal(3, AchievementsP.GetAchievement(AchievementP.GAME2_AVOID_50_ROCKS).GetCurrentValue());

		AchievementsP.AddToAchievement(100, AchievementP.GAME2_SCORE_100_POINTS, false);
		AchievementsP.AddToAchievement(AchievementP.GAME2_AVOID_50_ROCKS);
		Assert.Equal(4, AchievementsP.GetAchievement(AchievementP.GAME2_AVOID_50_ROCKS).GetCurrentValue());
	}

	// Tapping a locked award unlocks it with a new badge; "clear new" hides the badges for good; the store's awards
	// item unlocks them all and its pills item adds twenty pills.
	[Fact]
	public void L1_AwardTapClearNewAndStoreItems()
	{
		OpenGameSelect();
		Host.Click(Award(AchievementP.MISC_POKE_MAX_IN_FACE, "Thumbnail"));
		Host.Frames(10);
		Assert.True(AchievementsP.GetAchievement(AchievementP.MISC_POKE_MAX_IN_FACE).IsUnlocked());
		Assert.True(Award(AchievementP.MISC_POKE_MAX_IN_FACE, "newIcon").activeSelf);
		Assert.Equal("1/36", AwardCount);

		Host.Click(Find("Awards/ClearNew"));
		Host.Frame();
		Assert.False(Award(AchievementP.MISC_POKE_MAX_IN_FACE, "newIcon").activeSelf);
		Host.Restart();
		Assert.False(AchievementsP.GetAchievement(AchievementP.MISC_POKE_MAX_IN_FACE).IsNew());

		OpenGameSelect();
		Host.Click(Find("Store/" + BuyableItems.UnlockAwards));
		Host.Click(Find("Store/Confirm"));
		Host.Click(Find("Store/" + BuyableItems.MiraclePills20));
		Host.Click(Find("Store/Confirm"));
		Host.Frame();
		Assert.Equal("36/36", AwardCount);
		Assert.True(Award(AchievementP.GAME6_SLAY_100_ROUS_, "newIcon").activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("MiraclePills"));
		NoScriptErrors();
	}

	// Battle of Wits, chosen by swipes: tapping a cup focuses the second camera on it, Q zooms out to the limit, Escape
	// hands back to the main camera.
	[Fact]
	public void L3_RtsCameraFocusZoomAndUnfocus()
	{
		OpenGameSelect();
		for (int i = 0; i < 4; i++)
		{
			Swipe();
		}
		PlaySelectedGame();
		Assert.Equal(Scenes.MiniGames[4], Host.ActiveScene);
		CameraRTSTemplate main = CameraRTSTemplate.Main;
		GameObject focus = Find("Cup2").GetComponent<CameraRTSFocus>().focusCamera.gameObject;
		Host.Click(Find("Cup2"));
		Host.Frame();
		Assert.True(focus.activeSelf);
		Assert.Equal(new Vector3(5, 0, 0), focus.transform.position);
		Assert.False(main.enabled);
		Assert.False(main.cameraToMove.enabled);

		Host.Key(KeyCode.Q, true);
		Host.Run(2f);
		Host.Key(KeyCode.Q, false);
		Assert.Equal(new Vector3(0, 0, -40), focus.transform.Find("Camera").localPosition);

		Host.Key(KeyCode.Escape, true);
		Host.Frame();
		Assert.False(focus.activeSelf);
		Assert.True(main.enabled);
		Assert.True(main.cameraToMove.enabled);

		// With nothing focused, Escape leaves the main rig alone; a finger's swipe pans it by its pixels over the frame
		// time (10 px in a frame at speed 30: 10 units), and two fingers closing zoom it out to the limit.
		Host.Key(KeyCode.Escape, false);
		Host.Frame();
		Host.Key(KeyCode.Escape, true);
		Host.Frame();
		Assert.True(main.gameObject.activeSelf);
		float x = main.transform.position.x;
		Host.Touches(new Touch { position = new Vector2(500, 500), deltaPosition = new Vector2(10, 0), phase = TouchPhase.Moved });
		Host.Frame();
		Assert.Equal(x - 10, main.transform.position.x, 3);
		Host.Touches(new Touch { position = new Vector2(400, 500), deltaPosition = new Vector2(10, 0), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(600, 500), deltaPosition = new Vector2(-10, 0), phase = TouchPhase.Moved });
		Host.Frame();
		Host.Touches();
		Assert.Equal(new Vector3(0, 0, -40), main.cameraToMove.transform.localPosition);
		NoScriptErrors();
	}

	// The player's pointer, a frame at a time until done: on an entity of that kind in view, else parked between the
	// lanes near the bottom.
	static void Steer<T>(System.Func<bool> done) where T : Component
	{
		Camera camera = Object.FindObjectOfType<Camera>();
		for (int i = 0; i < 300 && !done(); i++)
		{
			Vector3 aim = camera.WorldToScreenPoint(camera.transform.position + new Vector3(1.5f, -3, 10));
			foreach (T target in Object.FindObjectsOfType<T>())
			{
				Vector3 seen = camera.WorldToScreenPoint(target.transform.position);
				if (seen.y > 0 && seen.y < Screen.height)
				{
					aim = seen;
				}
			}
			Host.Mouse(false, aim);
			Host.Frame();
		}
	}
}
