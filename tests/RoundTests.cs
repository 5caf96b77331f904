/*
 * Plays rounds of the bread-stacking puzzle: drops and matches, the rising lift, holds, super
 * breads, revives, time limits, saved games, skills, versus and tutorial modes, and the timed
 * mode's end screen. Most tests enter through StartRound. It launches to the menu, may write a
 * saved game to "PausedPuzzleGameData", and plays a mission. The constructor opens missions up to
 * index 3, and Mission swaps mission 0 for a set built in code and sets ownMission, so StartRound
 * plays that set. Results are read through Canvas and RoundEngine, and Board turns the columns
 * into tile-id text in the saved game's column format, so boards can be compared as strings.
 */
using System.Linq;
using StandIn.Analytics;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Looked up on every access, so after a scene reload this is the new round's canvas.
	/// </summary>
	static PuzzleCanvas Canvas { get { return RoundEngine.puzzleCanvas; } }

	// The player has reached the example's mission 3, whose one bread to sell is the first: it comes first into the hand.
	public RoundTests()
	{
		// Written in the constructor, before any test launches, so the menu's map opens the
		// missions up to this one.
		PlayerPrefs.SetInt("LatestMission", 3);
	}

	/// <summary>
	/// Set by Mission and read by StartRound. Once it is set, StartRound plays index 0 whatever
	/// mission it is given.
	/// </summary>
	bool ownMission;

	// A mission of the test's own where the example's have no such case (a short time limit, goals of other kinds), as
	// mission 0.
	void Mission(int limit, params Mission[] goals)
	{
		ownMission = true;
		// The set is registered under mission 0's resource path, so loading mission 0 builds this
		// set instead. Every own set gets a score goal of 100,000, and with no goals given it gets
		// a single sell goal of 100.
		Host.RegisterResource("MissionSets/0", Host.Prefab(() =>
		{
			MissionSet set = new GameObject("Mission 0").AddComponent<MissionSet>();
			set.limit = limit;
			set.scoreGoal = 100000;
			set.mission = goals.Length > 0 ? goals : new[] { Sell(100) };
			return set.gameObject;
		}));
	}

	static Mission Sell(int goal)
	{
		// A sell goal for bread index 0, which the constructor's comment names as the first into
		// the hand.
		return new Mission { missionType = MissionType.Sell, breadnumber = 0, goal = goal };
	}

	// Into the mission's round (the test's own as mission 0) from the launch, the player's way; a saved game
	// ("<stack>,<column 0>,<column 1>,<column 2>,<score>") resumes.
	void StartRound(string saved = null, int mission = 3)
	{
		LaunchToMenu();
		if (saved != null)
		{
			PlayerPrefs.SetString("PausedPuzzleGameData", saved);
		}
		// The saved game is written after the menu is up and before Play, so the round resumes it.
		PlayMission(ownMission ? 0 : mission);
	}

	static string Board()
	{
		// Empty slots add nothing, so each column's text holds only its tiles, in slot order,
		// followed by a comma, e.g. "1210,2120,120,".
		string board = "";
		foreach (PuzzleColumn column in Canvas.puzzleColumn)
		{
			foreach (PuzzleTile slot in column.puzzleTile)
			{
				board += slot.tileValue == null ? "" : slot.tileValue.tileId.ToString();
			}
			board += ",";
		}
		return board;
	}

	static void RunUntil(System.Func<bool> done, int frames = 30)
	{
		// The budget is 90 × 30 = 2,700 frames, split into batches: 90 batches of 30 frames, or
		// 2,700 single frames when frames is 1. done is checked only between batches, so larger
		// batches can overshoot the moment it first holds.
		for (int i = 0; i < 90 * 30 / frames && !done(); i++)
		{
			Host.Frames(frames);
		}
	}

	static void RunUntilIntro()
	{
		RunUntil(() => Host.ActiveScene == Scenes.Intro);
	}

	/// <summary>
	/// Boards without the score, which tests append: a stack of "0000" and three columns. On
	/// RowThreeNearlyDone, a drop into column 2 makes a three-match (see P3). LastColumnFull holds
	/// ten tiles in column 2.
	/// </summary>
	const string RowThreeNearlyDone = "0000,1210,2120,120,";
	const string LastColumnFull = "0000,1210,2120,2121212121,";

	// The full column's countdown runs out: the loss, its revive declined, back to the menu.
	static void LoseByTheFullColumn()
	{
		// Twenty-two seconds of frames pass the full column's countdown, which P5 sees run out
		// within 23 seconds, so the revive popup is up before Cancel.
		Host.Frames(30 * 22);
		Host.Click(Find("UI/RevivePopup/Cancel"));
		RunUntilIntro();
	}

	[Fact]
	public void P1_RoundStartsWithBoardStackAndReadyPopupThenTableOpens()
	{
		LaunchToMenu();
		// 0.7 seconds lands while the ready popup is still up and the table is closed.
		PlayMission(0, 0.7f);
		Assert.Equal("WhatBreadEndlessLift", MiniGameEngine.CurrentGame);
		Assert.True(RoundEngine.comboPopupSystem.readyPopup.gameObject.activeSelf);
		// A new board deals four tiles with ids 0 to 2 into each column, and every stack slot
		// holds a bread.
		Assert.Matches("^[0-2]{4},[0-2]{4},[0-2]{4},$", Board());
		Assert.All(Canvas.puzzleStack.puzzleTile, slot => Assert.NotNull(slot.tileValue));
		Assert.False(Canvas.table.animator.GetBool("Open"));

		Host.Frames(20);
		Assert.False(RoundEngine.comboPopupSystem.readyPopup.gameObject.activeSelf);
		Assert.True(Canvas.table.animator.GetBool("Open"));
		NoScriptErrors();
	}

	[Fact]
	public void P2_PressAimsTheBreadInHandReleaseDropsIt()
	{
		StartRound();
		GameObject drop = Find("UI/Drop 1");
		PuzzleTileValue hand = Canvas.puzzleStack.puzzleTile[0].tileValue;
		PuzzleTileValue next = Canvas.puzzleStack.puzzleTile[1].tileValue;
		// A press shows the ghost within one frame. After the release, 40 frames let the bread
		// fall.
		Host.PointerDown(drop);
		Host.Frames(1);
		Assert.True(Canvas.ghostingObject.gameObject.activeSelf);
		Host.PointerUp(drop);
		Host.Frames(40);

		Assert.False(Canvas.ghostingObject.gameObject.activeSelf);
		// The bread lands in slot 4 of column 1, above the four tiles dealt, and the next bread
		// moves into the hand.
		Assert.Equal(hand.tileId, Canvas.puzzleColumn[1].puzzleTile[4].tileValue.tileId);
		Assert.Same(next, Canvas.puzzleStack.puzzleTile[0].tileValue);
		Assert.Equal(1, Canvas.playerStats.movesUsed);
		NoScriptErrors();
	}

	[Fact]
	public void P3_MatchOfThreeScoresAndRaisesTheBestScore()
	{
		// Score 0 is appended. The drop into column 2 completes a three-match worth 3 × 260 = 780,
		// which becomes the best score, shown as "BEST $7.80".
		StartRound(RowThreeNearlyDone + "0");
		DropInto(2);

		// After the match, columns 0 and 1 are each one tile shorter and column 2 is back to its
		// saved three tiles.
		Assert.Equal(3 * 260, RoundEngine.score.currentScore);
		Assert.Equal(780, PlayerPrefs.GetInt("WhatBreadEndlessLift_hiscore"));
		Assert.Equal("BEST $7.80", RoundEngine.hud.highscoreText.text.text);
		Assert.Equal("121,212,120,", Board());
		NoScriptErrors();
	}

	[Fact]
	public void P4_LiftPushesARowUpFromBelowThenDownAfterAScore()
	{
		StartRound(RowThreeNearlyDone + "1000");
		// Eight seconds of lift push a new tile under each column. The pattern allows any id from
		// 0 to 5 in front of the saved tiles.
		Host.Frames(30 * 8);
		string raised = Board();
		Assert.Matches("^[0-5]1210,[0-5]2120,[0-5]120,$", raised);

		// The same three-match adds 780 to the saved 1,000 for 1,780, and the push mover's gap
		// value grows.
		float before = Canvas.pushMover.GetMoveToGapValue();
		DropInto(2);
		Assert.Equal(1780, RoundEngine.score.currentScore);
		Assert.True(Canvas.pushMover.GetMoveToGapValue() > before, before + " -> " + Canvas.pushMover.GetMoveToGapValue());
		NoScriptErrors();
	}

	[Fact]
	public void P5_FullColumnCountsDownToGameOverAndTheResultInTheMenuWithNoLivesOffersAFreeReplay()
	{
		// Column 0 is saved with ten tiles, full. Within three seconds its warning shows and the
		// countdown is below 20, and twenty seconds more bring the revive popup.
		StartRound("0000,1212121212,2121,2121,500", 0);
		Host.Frames(30 * 3);
		Assert.True(Find("UI/Drop 0/FullWarning").activeSelf);
		Assert.True(Canvas.rollingPinTimeCount < 20);
		Host.Frames(30 * 20);
		Assert.True(Canvas.revivePopup.activeSelf);
		// All lives are taken before the decline, so the result in the menu offers the free replay
		// and hides the paid one.
		LifeSystem.Instance.DeductLife(LifeSystem.Instance.GetCurrentLives());
		Host.Click(Find("UI/RevivePopup/Cancel"));
		Assert.True(RoundEngine.HasEnded());
		RunUntilIntro();

		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		// The end screen keeps more than the saved 500 points, and analytics records the mission
		// with win set to false.
		Assert.True(MiniGameEngine.endScreenStats.gameoverScore.currentScore > 500);
		Assert.Equal(false, AnalyticsService.Last("mission").parameters["win"]);
		Assert.True(EngineGameOverPuzzleBonusRollingPin.gameJustEnded);
		Host.Run(2f);
		MissionWindow result = MissionWindow.Instance;
		Assert.Equal("Mission 1", result.missionText.text);
		Assert.Equal("CUSTOMER 0", result.customerText.text);
		GameObject replay = Object.FindObjectOfType<RewardedVideo>().gameObject;
		Assert.True(replay.activeInHierarchy);
		Assert.False(replay.transform.Find("ReplayButton").gameObject.activeSelf);
		// The free replay goes back into the Lift round.
		Host.Click(replay.transform.Find("FreeReplayButton").gameObject);
		Host.Run(3f);
		Assert.Equal(Scenes.Lift, Host.ActiveScene);
		NoScriptErrors();
	}

	[Fact]
	public void P5_MissionTimeLimitEndsTheRoundAsATimeOut()
	{
		// A ten-second limit: twelve seconds bring the revive popup, and declining it ends the
		// round with the analytics reason "timeOver".
		Mission(10);
		StartRound(RowThreeNearlyDone + "500");
		Host.Frames(30 * 12);
		Host.Click(Find("UI/RevivePopup/Cancel"));
		RunUntilIntro();

		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Assert.Equal("timeOver", AnalyticsService.Last("mission").parameters["reason"]);
		NoScriptErrors();
	}

	[Fact]
	public void P6_PaidReviveClearsTheTableKeepsTheScoreAndGivesTime()
	{
		// A 70-second limit and 800 coins. After 71 seconds the revive is offered.
		Mission(70);
		StartRound(RowThreeNearlyDone + "500");
		PlayerInfo.Instance.AddBreadCurrency(800);
		Host.Frames(30 * 71);
		Assert.True(Canvas.revivePopup.activeSelf);
		int score = RoundEngine.score.currentScore;
		// Okay costs 500 of the 800, leaving 300. It keeps the score, deals a new board and sets
		// the clock to between 10 and 12 seconds, which then keeps running.
		Host.Click(Find("UI/RevivePopup/Okay"));
		Host.Frames(30);

		Assert.Equal(300, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.False(Canvas.revivePopup.activeSelf);
		Assert.Equal(score, RoundEngine.score.currentScore);
		Assert.Matches("^[0-2]{4},[0-2]{4},[0-2]{4},$", Board());
		float clock = Canvas.GetCurrentMissionTime();
		Assert.InRange(clock, 10f, 12f);
		Host.Frames(30 * 5);
		Assert.True(Canvas.GetCurrentMissionTime() > clock + 4);
		NoScriptErrors();
	}

	[Fact]
	public void P7_MatchedSuperBreadRollsThePinThenTheRoundGoesOnToASecondPinAndItsTimeLimit()
	{
		Mission(120, new Mission { missionType = MissionType.UseSpecial, goal = 5 }, Sell(100));
		// The goals are five uses of the special and a sell of 100, with a two-minute limit. The
		// tile saved with "!" is the one whose match starts the rolling pin.
		StartRound("0000,1210,2120!,120,0");
		Assert.IsType<PuzzleSpecialMoveRollingPin>(Canvas.puzzleTileSpecialSystem.puzzleSpecialMove);
		DropInto(2);
		Assert.True(Canvas.IsSpecialActivated());
		Assert.False(Find("PuzzleCanvas/RollingPinArrows/Arrows").activeSelf);
		// The pin is put away once it has rolled, while the camera goes back.
		SuperAnimation pin = Canvas.puzzleTileSpecialSystem.puzzleSpecialMove.superAttack;
		// Ten seconds are watched frame by frame. putAway holds only if some frame showed the pin
		// hidden again after it had been shown, while the special was still running.
		bool rolled = false, putAway = false;
		for (int i = 0; i < 30 * 10; i++)
		{
			Host.Frame();
			rolled |= pin.gameObject.activeSelf;
			putAway |= rolled && !pin.gameObject.activeSelf && Canvas.IsSpecialActivated();
		}
		Assert.True(putAway);
		Assert.False(Canvas.IsSpecialActivated());
		// Afterwards the score is past one match's 780 and the UseSpecial count is 1. The next
		// drop sets the attack bar's slider to 10.
		Assert.True(RoundEngine.score.currentScore > 780);
		Assert.Equal(1, RoundEngine.mapMissionSystem.currentScore);
		DropInto(0);
		Assert.Equal(10f, Canvas.puzzleAttackProgressBar.slider.value);

		// Drops onto a matching top, till a match takes the next super bread: the pin rolls again, and play goes on, to the
		// customer's next attack and the time limit.
		for (int drop = 0; RoundEngine.mapMissionSystem.currentScore < 2; drop++)
		{
			// The board text goes with the drop-count check, so a search that runs too long shows
			// the board.
			Assert.True(drop < 60, Board());
			DropInto(BestColumn(Canvas));
		}
		// Ten seconds let the second pin's special end. Ten more drops follow, then 120 seconds,
		// which run out the limit with the LoseTime state.
		Host.Frames(30 * 10);
		Assert.False(Canvas.IsSpecialActivated());
		for (int drop = 0; drop < 10; drop++)
		{
			DropInto(BestColumn(Canvas));
		}
		Host.Frames(30 * 120);
		Assert.Equal(GameOverState.LoseTime, RoundEngine.engineGameOver.GetGameOverState());
		NoScriptErrors();
	}

	// The timed round's super move, the ground pound: it clears the tops, scores them and ends; play goes on to the end screen.
	[Fact]
	public void P7_TimedRoundsSuperBreadPoundsTheGroundWithTheCameraOnItThenPlayGoesOnToTheEndScreen()
	{
		LaunchToMenu();
		// Timed mode from the menu: its super move is the ground pound.
		Host.Click(Find("Menu/Timed"));
		Host.Run(3f);
		PuzzleSpecialMove pound = Canvas.puzzleTileSpecialSystem.puzzleSpecialMove;
		Assert.IsType<PuzzleSpecialMoveGroundPound>(pound);
		// Drops, watched frame by frame, till the move starts: it waits for the camera to reach its point before the intro.
		for (int drop = 0; !Canvas.IsSpecialActivated(); drop++)
		{
			Assert.True(drop < 60, Board());
			GameObject button = Find("UI/Drop " + BestColumn(Canvas));
			Host.PointerDown(button);
			Host.Frame();
			Host.PointerUp(button);
			// Up to 40 single frames follow each release, stopping as soon as the special starts,
			// so its first frame is caught.
			for (int frame = 0; frame < 40 && !Canvas.IsSpecialActivated(); frame++)
			{
				Host.Frame();
			}
		}
		// Single-frame steps until the pound's intro shows: the camera has finished its move by
		// then. It has also finished when the special ends, with a higher score and the round
		// still going.
		RunUntil(() => pound.superStart.gameObject.activeSelf, 1);
		Assert.True(RoundEngine.cameraSystem.IsFinished());
		int score = RoundEngine.score.currentScore;
		RunUntil(() => !Canvas.IsSpecialActivated(), 1);
		Assert.True(RoundEngine.cameraSystem.IsFinished());
		Assert.True(RoundEngine.score.currentScore > score);
		Assert.False(RoundEngine.HasEnded());
		// The timed round then runs on to the end screen.
		RunUntil(() => Host.ActiveScene == Scenes.Endscreen);
		Assert.Equal(Scenes.Endscreen, Host.ActiveScene);
		NoScriptErrors();
	}

	[Fact]
	public void P8_HoldKeepsTheBreadInHandThenSwapsItBackAndAtNoHoldsLeftOffersUpgrades()
	{
		StartRound();
		PuzzleTileHolder holder = Canvas.puzzleTileHolder;
		PuzzleTileValue hand = Canvas.puzzleStack.puzzleTile[0].tileValue;
		// Hold moves the bread in hand to the holder, the next bread takes its place and the count
		// drops from 3 to 2.
		Host.Click(Find("UI/Hold"));
		Assert.Same(hand, holder.puzzleTile.tileValue);
		Assert.NotSame(hand, Canvas.puzzleStack.puzzleTile[0].tileValue);
		Assert.Equal("2", Find("UI/Hold/Count").GetComponent<UnityEngine.UI.Text>().text);

		// A second Hold swaps the held bread back into the hand, and it is then dropped into
		// column 0.
		Host.Click(Find("UI/Hold"));
		Assert.Same(hand, Canvas.puzzleStack.puzzleTile[0].tileValue);
		DropInto(0);
		Assert.Equal(hand.tileId, Canvas.puzzleColumn[0].puzzleTile[4].tileValue.tileId);

		// A third Hold leaves no holds. One more opens the upgrades popup with "NO MORE HOLDS".
		Host.Click(Find("UI/Hold"));
		Assert.Equal(0, holder.holdLeft);
		Host.Click(Find("UI/Hold"));
		Assert.True(Find("[Persistent Objects]/Popups/InGameUpgrades").activeSelf);
		Assert.Equal("NO MORE HOLDS", Find("Popups/InGameUpgrades/Caption").GetComponent<UnityEngine.UI.Text>().text);
		NoScriptErrors();
	}

	static void Closes(string popup)
	{
		// Fails unless the popup is showing. Its Close, plus thirty frames, has to hide it.
		GameObject shown = Find("Popups/" + popup);
		Assert.True(shown.activeSelf);
		Host.Click(shown.transform.Find("Close").gameObject);
		Host.Frames(30);
		Assert.False(shown.activeSelf);
	}

	[Fact]
	public void S4_PopupsOpenedInAndAfterTheRoundCloseByTheirButtons()
	{
		// Saved progress: missions up to 15 open.
		PlayerPrefs.SetInt("LatestMission", 14);
		// A ten-second limit, so the round ends soon after the popups are checked.
		Mission(10);
		StartRound(RowThreeNearlyDone + "500");
		// Four Hold taps use the three holds the round starts with (as in P8), and the fourth
		// opens the upgrades popup.
		for (int i = 0; i < 4; i++)
		{
			Host.Click(Find("UI/Hold"));
		}
		Closes("InGameUpgrades");
		// Tapping the character opens its popup with its caption.
		Host.Click(Find("UI/Character"));
		Assert.Equal("CHARACTER TAPPED", Find("Popups/InGameCharacter/Caption").GetComponent<UnityEngine.UI.Text>().text);
		Closes("InGameCharacter");
		GameObject pause = Find("Pause/PauseMenu");
		UnityEngine.UI.Text resume = Find("Pause/PauseMenu/Resume/Label").GetComponent<UnityEngine.UI.Text>();
		// Pause dims the screen and opens the menu with its label "Resume". Resume closes it at
		// once, and after 1.1 seconds the menu and the dim are hidden.
		Host.Click(Find("Pause/PauseButton"));
		Host.Frame();
		Assert.True(Find("Pause/Dim").activeSelf);
		Assert.True(pause.GetComponent<Animator>().GetBool("Open"));
		Assert.Equal("Resume", resume.text);
		Host.Click(Find("Pause/PauseMenu/Resume"));
		Assert.False(pause.GetComponent<Animator>().GetBool("Open"));
		Host.Run(1.1f);
		Assert.False(pause.activeSelf);
		Assert.False(Find("Pause/Dim").activeSelf);

		// The limit runs out. Okay, without enough coins for the revive, opens
		// InGameTableResetInsufficient.
		Host.Frames(30 * 12);
		Host.Click(Find("UI/RevivePopup/Okay"));
		Closes("InGameTableResetInsufficient");
		// Pausing, then declining the revive, ends the round: the pause button hides and the
		// Resume label reads "Play".
		Host.Click(Find("Pause/PauseButton"));
		Host.Click(Find("UI/RevivePopup/Cancel"));
		Host.Frame();
		Assert.False(Find("Pause/PauseButton").activeSelf);
		Assert.Equal("Play", resume.text);
		RunUntilIntro();
		// Back in the menu, cheat coins pay for a life. The lives popup and then the watch-ad
		// popup close.
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		Host.Click(Find("Menu/BuyLife"));
		Closes("LivesPopup");
		Host.Click(Find("Menu/Cheats/WatchAdForCurrency"));
		Closes("WatchAd");

		// Mission 5 won by play: after the slot machine and the result, the upgrades reminder. Mission 15 skipped: the
		// hearts reminder. Each OK waits out its count.
		PlayMission(4);
		// Mission index 4 is played with BestColumn, at most 80 drops.
		for (int drop = 0; drop < 80 && !RoundEngine.HasEnded(); drop++)
		{
			DropInto(BestColumn(Canvas));
		}
		RunUntil(() => Host.ActiveScene == Scenes.Intro && !SceneSwitchAnimation.Instance.animator.gameObject.activeSelf);
		SpinTheSlotMachine();
		Host.Click(MissionWindow.Instance.missionWindow.transform.Find("Close").gameObject);
		Host.Run(1f);
		ClosesAfterCount("UpgradesReminder");
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		// Two cheat grants of coins pay for skipping mission index 14, which LatestMission 14 has
		// opened.
		Choose(14);
		Host.Click(MissionSetUI.Instance.finishMissionButton.gameObject);
		Host.Frame();
		Host.Click(Find("Popups/SkipMission/Yes"));
		ClosesAfterCount("HeartsReminder");
		NoScriptErrors();
	}

	// The slot machine after a first three-star win: a spin, then its Close, which opens the result.
	static void SpinTheSlotMachine()
	{
		// Twelve seconds let the spin finish and show Close. A second after Close the result
		// window is open.
		SlotMachine slot = Find("Popups/SlotMachine").GetComponent<SlotMachine>();
		Host.Click(slot.button.gameObject);
		Host.Run(12f);
		Host.Click(slot.closeButton);
		Host.Run(1f);
	}

	// A reminder's OK does nothing till its count has run out.
	static void ClosesAfterCount(string popup)
	{
		// The first Close, before the count runs out, must leave the popup up, and Closes checks
		// that. After seven more seconds, the second Close hides it.
		Host.Click(Find("Popups/" + popup + "/Close"));
		Host.Frames(30);
		Host.Run(7f);
		Closes(popup);
	}

	[Fact]
	public void P9_BoughtSkillsApplyWhenTheRoundStarts()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(3000);
		// NextBread is bought in the shop with coins. The other skills are written straight to
		// their prefs keys before StartRound.
		Host.Click(Tile<UpgradeUI>("Shop/Skills", u => u.GetName() == "NextBread").transform.Find("BuyButton").gameObject);
		PlayerPrefs.SetInt("Skill_LiftSlowdown", 3);
		PlayerPrefs.SetInt("Skill_ScoreMultiplier", 5);
		PlayerPrefs.SetInt("Skill_Hold", 1);
		StartRound(RowThreeNearlyDone + "0");

		// In the round a second next-bread preview shows, the lift speed is 1.41, holds start at
		// 5, and the three-match scores 3 × 261 instead of 3 × 260.
		Assert.True(Find("PuzzleCanvas/Stack/NextBread/Preview 2").activeSelf);
		Assert.Equal(1.41f, Canvas.liftSpeed);
		Assert.Equal(5, Canvas.puzzleTileHolder.holdLeft);
		DropInto(2);
		Assert.Equal(3 * 261, RoundEngine.score.currentScore);
		NoScriptErrors();
	}

	[Fact]
	public void P10_SavedEndlessGameResumesWithItsBoardAndScoreOnlyUntilItEnds()
	{
		// The round resumes the saved columns and score 777.
		StartRound(LastColumnFull + "777");
		Assert.Equal("1210,2120,2121212121,", Board());
		Assert.Equal(777, RoundEngine.score.currentScore);
		// The drop is saved at once. Field 1 of the saved game is column 0, and its fifth
		// character, the dropped bread, is "0".
		DropInto(0);
		Assert.StartsWith("0", PlayerPrefs.GetString("PausedPuzzleGameData").Split(',')[1].Substring(4));

		// The loss clears the saved game, so the next round starts at score 0 with a new board.
		LoseByTheFullColumn();
		Assert.Equal("", PlayerPrefs.GetString("PausedPuzzleGameData"));
		PlayMission(3);
		Assert.Equal(0, RoundEngine.score.currentScore);
		Assert.Matches("^[0-2]{4},[0-2]{4},[0-2]{4},$", Board());
	}

	[Fact]
	public void P11_ScoringStepsSpeedTheLiftUpAndHoldingTheButtonRushesIt()
	{
		StartRound(RowThreeNearlyDone + "0");
		// Holding SpeedUp for ten frames pushes at least one new tile under every column.
		Host.PointerDown(Find("UI/SpeedUp"));
		Host.Frames(10);
		Host.PointerUp(Find("UI/SpeedUp"));
		Assert.Matches("^[0-5]+1210,[0-5]+2120,[0-5]+120,$", Board());

		// Drops continue until speedLevel reaches 1, at most 80, stopping if the round ends. The
		// HUD then reads "Speed 2x".
		for (int drop = 0; drop < 80 && RoundEngine.speedLevel < 1 && !RoundEngine.HasEnded(); drop++)
		{
			DropInto(BestColumn(Canvas));
		}
		Assert.Equal(1, RoundEngine.speedLevel);
		Assert.Equal("Speed 2x", RoundEngine.hud.speedText.text);
		NoScriptErrors();
	}

	[Fact]
	public void P12_PlayButtonStartsTheMissionRoundOnlyWithLives()
	{
		LaunchToMenu();
		// With no lives, Play opens the lives popup, showing 0 and a refill time of 00:00 to
		// 00:14, and the menu stays.
		LifeSystem.Instance.DeductLife(LifeSystem.Instance.GetCurrentLives());
		PlayMission(0);
		Assert.True(Find("Popups/LivesPopup").activeSelf);
		Assert.Equal("0", Find("Popups/LivesPopup/Lives").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Matches("^00:(0[0-9]|1[0-4])$", Find("Popups/LivesPopup/Time").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);

		// One life added lets the same Play button start the round.
		LifeSystem.Instance.AddLife();
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
		Host.Run(2f);
		Assert.Equal(Scenes.Lift, Host.ActiveScene);
		NoScriptErrors();
	}

	[Fact]
	public void P12_ReplayDropsTheSavedGameAndReloadsTheRound()
	{
		StartRound(RowThreeNearlyDone + "777");
		// Replay reloads Lift within two seconds and five frames, at score 0 with the saved game
		// cleared.
		Host.Click(Find("UI/Replay"));
		Host.Frames(30 * 2 + 5);
		Assert.Equal(Scenes.Lift, Host.ActiveScene);
		Assert.Equal(0, RoundEngine.score.currentScore);
		Assert.Equal("", PlayerPrefs.GetString("PausedPuzzleGameData"));
	}

	[Fact]
	public void P13_PickCharactersThenPlayTheCpuRoundByRoundToTheWinner()
	{
		LaunchToMenu();
		Host.Click(Find("Menu/Modes/Versus"));
		Host.Run(2f);
		Assert.Equal(Scenes.VersusSelect, Host.ActiveScene);
		VersusSelectPlayer[] players = VersusInfo.instance.players;
		// Setting player 2 to CPU hides that player's display.
		Host.Click(Find("Player 2/CPU"));
		Assert.False(players[1].playerDisplay.activeSelf);
		// A one-step swipe shows a locked baker. After avatar 1 is unlocked, a zero-step swipe
		// turns the label to "PLAY".
		SwipeAvatars(players[0], 1);
		Assert.Equal("LOCKED", players[0].equipButton_text.text);
		PlayerInfo.Instance.Unlock(UnlockableItemType.Avatar, 1);
		SwipeAvatars(players[0], 0);
		Assert.Equal("PLAY", players[0].equipButton_text.text);
		Host.Frames(30);
		Assert.Equal("BAKER 1", players[0].avatarInfoPanel.avatarName.text);
		// Equip marks the baker as equipped and shows "READY" twenty frames later, with the
		// loading overlay one frame after that. Up to 200 frames then lead to the versus round.
		Host.Click(players[0].equipButton.gameObject);
		Assert.True(players[0].equippedImage.activeSelf);
		Host.Frames(20);
		Assert.Equal("READY", players[0].equipButton_text.text);
		Host.Frame();
		Assert.True(Find("[Versus Mode Animation]/Loading").activeSelf);
		for (int i = 0; i < 200 && Host.ActiveScene != Scenes.LiftVersus; i++)
		{
			Host.Frame();
		}
		Assert.Equal(Scenes.LiftVersus, Host.ActiveScene);
		// The player has avatar 1, the CPU avatar 0, and VSComputer is set.
		Assert.Equal(1, AssetList.Instance.VersusUserCharacter_1.index);
		Assert.Equal(0, AssetList.Instance.VersusUserCharacter_2.index);
		Assert.True(PuzzlerEngine.VSComputer);
		PuzzlerEngineVSList versus = Object.FindObjectOfType<PuzzlerEngineVSList>();
		Assert.Equal("ROUND 1", versus.splash.startSplashRound.text);
		// Six seconds in, the CPU has moved, the player's drop counter reads under ten seconds,
		// the round music plays and the start voice has played.
		Host.Frames(30 * 6);
		Assert.True(versus.engines[1].puzzleCanvas.playerStats.movesUsed > 0);
		Assert.Matches("^0:0[0-9]$", versus.engines[0].puzzleCanvas.puzzleDropCounter.text.text);
		Assert.Equal("Round Normal", Find("RoundMusic").GetComponent<AudioSource>().clip.name);
		Assert.Contains(UIAudioLibrary.current.GetComponent<AudioSource>().oneShots, s => s.clip.name == "Round Start Voice");

		// The player drops nothing: the lift fills the player's board till the CPU takes the round.
		RunUntil(() => versus.splash.endSplash.gameObject.activeSelf);
		// After round 1 the win counts are 0 for the player and 1 for the CPU. Twelve seconds
		// later a new versus list shows "ROUND 2", so it is looked up again.
		Assert.Equal(new[] { 0, 1 }, PuzzlerEngineVSList.stats.playerWins);
		Host.Frames(30 * 12);
		versus = Object.FindObjectOfType<PuzzlerEngineVSList>();
		Assert.Equal("ROUND 2", versus.splash.startSplashRound.text);

		// On the last end splash, the win text is on playerText[1], the CPU's side, and the match
		// stats are cleared to null.
		RunUntil(() => versus.splash.endLastSplash.gameObject.activeSelf);
		Assert.Equal("You Won this game!\nKeep it up!", versus.splash.endLastSplash.GetComponent<EndscreenVSWin>().playerText[1].text);
		Assert.Null(PuzzlerEngineVSList.stats);

		// The winner screen starts the next match by itself; its pause menu's Home leaves it.
		Host.Frames(30 * 12);
		PauseHome();
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		NoScriptErrors();
	}

	[Fact]
	public void P13_RandomPicksAnyUnlockedBakerUpToTheLast()
	{
		LaunchToMenu();
		// With avatar 1 unlocked, Random is tried up to ten times, with Change between tries,
		// until it lands on index 1.
		PlayerInfo.Instance.Unlock(UnlockableItemType.Avatar, 1);
		Host.Click(Find("Menu/Modes/Versus"));
		Host.Run(2f);
		VersusSelectPlayer player = VersusInfo.instance.players[0];
		bool last = false;
		for (int i = 0; i < 10 && !last; i++)
		{
			Host.Click(player.randomButton.gameObject);
			last = player.index == 1;
			Host.Click(player.changeButton.gameObject);
		}
		Assert.True(last);
		NoScriptErrors();
	}

	[Fact]
	public void P14_TutorialFromTheMenuPromptAdvancesItsOrderAndALossOpensItsPopupWhoseCloseRestartsAndItsWinEndsInTheResult()
	{
		LaunchToMenu();
		// The tutorial starts from the menu's prompt in its own scene and game, with a tutorial
		// mission set.
		Host.Click(Find("Menu/Modes/TutorialPrompt/Tutorial"));
		Host.Run(3f);
		Assert.Equal(Scenes.Tutorial, Host.ActiveScene);
		Assert.Equal("WhatBreadTutorial", MiniGameEngine.CurrentGame);
		Assert.True(RoundEngine.IsTutorial());
		Assert.True(RoundEngine.mapMissionSystem.missionSet.isTutorial);
		// Holding SpeedUp for a second brings the tutorial window, with no revive offered and the
		// round still going.
		Host.PointerDown(Find("UI/SpeedUp"));
		Host.Frames(30);
		Host.PointerUp(Find("UI/SpeedUp"));
		TutorialScript tutorial = RoundEngine.hud.GetComponentInChildren<TutorialScript>();
		Assert.True(tutorial.window.activeSelf);
		Assert.False(Canvas.revivePopup.activeSelf);
		Assert.False(RoundEngine.HasEnded());

		// Closing the window gets rid of it and starts the clock, and "TutorialDone" is saved.
		Host.Click(tutorial.window.transform.Find("Close").gameObject);
		Host.Frames(30 * 2);
		Assert.True(tutorial.window == null);
		Assert.True(Canvas.GetCurrentMissionTime() > 1f);
		Assert.Equal(Scenes.Tutorial, Host.ActiveScene);
		Assert.True(PlayerPrefs.HasKey("TutorialDone"));
		// Up to 60 drops, until the set is finished with its count at 3.
		for (int drop = 0; drop < 60 && !RoundEngine.mapMissionSystem.missionSet.IsMissionSetFinished(); drop++)
		{
			DropInto(BestColumn(Canvas));
		}
		Assert.Equal(3, RoundEngine.mapMissionSystem.currentScore);

		// Won: the "Won" window names the customer, then in the menu the slot machine, whose Close opens the result.
		Transform won = SceneSwitchAnimation.Instance.animator.transform.Find("Won");
		RunUntil(() => won.gameObject.activeInHierarchy);
		Assert.Equal("CUSTOMER 0", won.Find("CustomerName").GetComponent<UnityEngine.UI.Text>().text);
		RunUntil(() => Host.ActiveScene == Scenes.Intro && !won.gameObject.activeInHierarchy);
		SpinTheSlotMachine();
		Assert.True(MissionWindow.Instance.gameObject.activeInHierarchy);
		Assert.Equal("CUSTOMER 0", MissionWindow.Instance.customerText.text);
		NoScriptErrors();
	}

	[Fact]
	public void P15_PlayTimeIsKeptWithTheSavedGameShownOnTheStatsBoardAndCountedPerGame()
	{
		// Five seconds, then a drop, save ElapsedTime between 5 and 10 with the game.
		StartRound(LastColumnFull + "500");
		Host.Frames(30 * 5);
		DropInto(0);
		Assert.InRange(PlayerPrefs.GetFloat("ElapsedTime"), 5f, 10f);
		// While the stats button is held, the board shows that time as m:ss and its animator's
		// OnPress is on. Releasing turns OnPress off.
		Host.PointerDown(Find("UI/StatsButton"));
		Host.Frame();
		Assert.Matches("^Time: 0:0[5-9]$", Find("UI/Stats/TimeLabel").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Find("UI/Stats").GetComponent<Animator>().GetBool("OnPress"));
		Host.PointerUp(Find("UI/StatsButton"));
		Assert.False(Find("UI/Stats").GetComponent<Animator>().GetBool("OnPress"));

		// After the loss, the new round's first drop saves only that round's time: 2 to 4 seconds
		// after a 2.6-second start.
		LoseByTheFullColumn();
		PlayMission(3, 2.6f);
		DropInto(0);
		Assert.InRange(PlayerPrefs.GetFloat("ElapsedTime"), 2f, 4f);
		NoScriptErrors();
	}

	[Theory]
	[InlineData("0000,12100,2121,1212,0", 0, "121,2121,1212,")]
	[InlineData("0000,1210,21210,21212,0", 2, "121,2121,21212,")]
	[InlineData("0000,21212,12120,2110,0", 0, "21212,1212,211,")]
	public void Rules_ThreeMatchVerticallyAndDiagonally(string saved, int column, string after)
	{
		// Each board lets one drop make a three-match in a column or on a diagonal. The score is
		// one match's 780, and the three tiles are gone. In the first case, the bread dropped on
		// column 0's two top 0s leaves "121".
		StartRound(saved);
		DropInto(column);
		Assert.Equal(780, RoundEngine.score.currentScore);
		Assert.Equal(after, Board());
	}

	[Fact]
	public void Rules_MatchedJellyCountsAndChocolateBesideAMatchTurnsPlain()
	{
		Mission(480, new Mission { missionType = MissionType.Jelly, goal = 5 }, new Mission { missionType = MissionType.Chocolate, goal = 5 }, Sell(100));
		StartRound(RowThreeNearlyDone + "0");
		// A jelly tile in the matched row counts toward the jelly goal. The chocolate tile beside
		// the match turns into normal bread.
		Canvas.puzzleColumn[0].puzzleTile[3].tileValue.SetBreadType(BreadType.Jelly);
		PuzzleTileValue chocolate = Canvas.puzzleColumn[2].puzzleTile[2].tileValue;
		chocolate.SetBreadType(BreadType.Chocolate);
		DropInto(2);
		Assert.Equal(780, RoundEngine.score.currentScore);
		Assert.Equal(1, RoundEngine.mapMissionSystem.currentScore);
		Assert.True(chocolate.IsBreadType(BreadType.Normal));
	}

	[Fact]
	public void Rules_ChocolateBreadNeverMatches()
	{
		StartRound(RowThreeNearlyDone + "0");
		// A chocolate tile in the row blocks the match: no score, and the dropped bread stays on
		// top of column 2.
		Canvas.puzzleColumn[1].puzzleTile[3].tileValue.SetBreadType(BreadType.Chocolate);
		DropInto(2);
		Assert.Equal(0, RoundEngine.score.currentScore);
		Assert.Equal("1210,2120,1200,", Board());
	}

	[Fact]
	public void Rules_StackMovesUpOneADropAndTakesTheSavedQueue()
	{
		// Stack slot 3 starts with bread 3. Each drop moves the stack up one, so after two drops
		// slots 1 to 3 hold 3, 4 and 5.
		StartRound("3450,1210,2120,120,0");
		Assert.Equal(3, Canvas.puzzleStack.puzzleTile[3].tileValue.tileId);
		DropInto(0);
		DropInto(1);
		Assert.Equal(new[] { 3, 4, 5 }, new[] { 1, 2, 3 }.Select(i => Canvas.puzzleStack.puzzleTile[i].tileValue.tileId));
	}

	[Fact]
	public void Rules_TenSpeedStepsBringTheNextLevelWithAFifthBread()
	{
		StartRound(RowThreeNearlyDone + "0");
		// Four bread kinds at level 0. Speed 10 and one scoring drop bring level 1, with speed
		// back at 0, five kinds and "Level2".
		Assert.Equal(4, Canvas.AllowedTiles());
		RoundEngine.SetSpeed(10);
		DropInto(2);
		Host.Frames(30);
		Assert.Equal(1, RoundEngine.level);
		Assert.Equal(0, RoundEngine.speedLevel);
		Assert.Equal(5, Canvas.AllowedTiles());
		Assert.Equal("Level2", RoundEngine.hud.levelText.text);
	}

	[Fact]
	public void Rules_VersusSpeedAndLevelStepsAreAppliedOnce()
	{
		LaunchToMenu();
		Host.Click(Find("Menu/Modes/Versus"));
		Host.Run(2f);
		Host.Click(Find("Player 2/CPU"));
		Host.Click(VersusInfo.instance.players[0].equipButton.gameObject);
		RunUntil(() => Host.ActiveScene == Scenes.LiftVersus);
		Host.Frames(30 * 2);
		PuzzlerEngine player = Object.FindObjectOfType<PuzzlerEngineVSList>().engines[0];
		EngineDifficultySystem difficulty = player.GetComponent<EngineDifficultySystem>();
		// Two calls raise speedLevel to 1. At speed 10, one more call raises level to 1, each step
		// counted once.
		difficulty.AdvanceLevelProgress();
		difficulty.AdvanceLevelProgress();
		Host.Frames(30);
		Assert.Equal(1, player.speedLevel);

		player.SetSpeed(10);
		difficulty.AdvanceLevelProgress();
		Host.Frames(30);
		Assert.Equal(1, player.level);
	}

	[Fact]
	public void P16_E12_TimedRoundRunsOutOfTimeToTheEndScreenWhoseBonusStarsAnimateOneByOneThenHome()
	{
		LaunchToMenu();
		int coins = PlayerInfo.Instance.PlayerBreadCurrency;
		// Three seconds into the timed round, its clock reads between 2:50 and 2:59.
		Host.Click(Find("Menu/Timed"));
		Host.Run(3f);
		Assert.Equal(Scenes.Timed, Host.ActiveScene);
		Assert.Equal("WhatBreadTimed", MiniGameEngine.CurrentGame);
		UnityEngine.UI.Text limit = RoundEngine.gameTimeLimit.text;
		Assert.Matches("^2:5[0-9]$", limit.text);

		// Time out: the camera moves to the table, then the bonus hand takes three breads, the table closes, the end screen
		// pays a tenth of the score.
		EngineGameOverPuzzleBonus gameOver = (EngineGameOverPuzzleBonus)RoundEngine.engineGameOver;
		// Up to 6,000 single frames run until the bonus hand shows. By then the table camera sits
		// near y = 29.1.
		for (int i = 0; i < 30 * 200 && !gameOver.bonusHand.gameObject.activeSelf; i++)
		{
			Host.Frame();
		}
		Assert.InRange(gameOver.tableCamera.transform.position.y, 29.05f, 29.15f);
		// Then 30-frame steps lead to the end screen, with the clock at 0:00.
		for (int i = 0; i < 200 && Host.ActiveScene == Scenes.Timed; i++)
		{
			Host.Frames(30);
		}
		Assert.Equal("0:00", limit.text);
		Assert.Equal(Scenes.Endscreen, Host.ActiveScene);
		int score = MiniGameEngine.endScreenStats.gameoverScore.currentScore;
		Assert.True(score > 0);
		// The end screen pays a tenth of the score with integer division, e.g. 1,234 points pay
		// 123 coins.
		Assert.Equal(coins + score / 10, PlayerInfo.Instance.PlayerBreadCurrency);
		Host.Run(5f);
		// Five seconds later the score and the best both show ScoreConvert of that score.
		Assert.Equal(ScoreText.ScoreConvert(score), Find("EndScreen/Score/Score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(ScoreText.ScoreConvert(score), Find("EndScreen/Score/Best").GetComponent<UnityEngine.UI.Text>().text);

		// Next moves to the bonus cards, with the stars card's caption shown.
		Host.Click(Find("EndScreen/Score/Next"));
		GameObject cards = Find("EndScreen/Bonus/Cards");
		Host.Frame();
		Assert.True(cards.transform.Find("Content/Stars/Caption").gameObject.activeSelf);
		// E12: each bonus star's clip ends with its Finish event, which lets the next one start, up to the finished count.
		BonusStar[] stars = cards.transform.Find("Content/Stars").GetComponent<BonusStarSet>().bonusStars;
		// Stars animate one at a time: the first after 0.6 seconds, the second once the first has
		// finished, and the third not at all here.
		Host.Run(0.6f);
		Assert.True(stars[0].animator.GetBool("Get Star"));
		Assert.False(stars[1].animator.GetBool("Get Star"));
		Host.Run(0.6f);
		Assert.True(stars[0].IsFinished());
		Assert.True(stars[1].animator.GetBool("Get Star"));
		Host.Run(2f);
		Assert.True(stars[1].IsFinished());
		Assert.False(stars[2].animator.GetBool("Get Star"));
		// A 400-unit drag to the left moves to the Home card, and its tap returns to the intro.
		Host.Drag(cards, null, (Vector2)cards.transform.position - new Vector2(400, 0));
		Host.Run(1f);
		Assert.False(cards.transform.Find("Content/Stars/Caption").gameObject.activeSelf);
		Assert.True(cards.transform.Find("Content/Home/Caption").gameObject.activeSelf);
		Host.Click(cards.transform.Find("Content/Home").gameObject);
		Host.Run(3f);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		NoScriptErrors();
	}

	// A swipe on the carousel: the drag moves the avatars by steps, the release lets it snap.
	static void SwipeAvatars(VersusSelectPlayer player, int steps)
	{
		// The drag ends steps × contentDistance to the left of the carousel's position, so zero
		// steps drags in place. One frame lets the carousel snap.
		Transform scroll = player.scrollRect.transform;
		Host.Drag(scroll.gameObject, null, (Vector2)scroll.position - new Vector2(steps * player.scrollRectSnap.contentDistance, 0));
		Host.Frame();
	}
}
