/*
 * Drives the mission map from end to end through the GameTest helpers. Each test launches the game
 * or rebuilds the menu, taps map buttons, briefings and popups with Host clicks, then reads the
 * results back from PlayerInfo, MissionSetUI, MissionWindow and the round's objects. Progress a
 * test needs before the map exists is written inside Menu's callback, between the launch scene and
 * the intro. Rounds are entered with Play, which waits out the transition and returns the round's
 * PuzzleCanvas. Finished rounds are followed with RunUntil until the intro is back and the
 * scene-switch cover has closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MissionTests : GameTest
{
	/// <summary>
	/// The map button's state picture is compared by its sprite's name, such as "Mission locked" or
	/// "Mission 2 stars". When no button has the id, MapButton returns null and this throws.
	/// </summary>
	static string Look(int id)
	{
		return MapButton(id).missionStateImage.sprite.name;
	}

	/// <summary>
	/// The enum value becomes the child's name through string concatenation, so each Popups name
	/// has to match an object under the "Popups" root.
	/// </summary>
	static GameObject Popup(Popups popup)
	{
		return Find("Popups/" + popup);
	}

	static int Stars(int id)
	{
		return PlayerInfo.Instance.GetStarsAchievedOnMission(id);
	}

	/// <summary>
	/// No Host.Frame call comes between the launch load and progress. The callback's changes to
	/// PlayerInfo are therefore in place before the intro scene builds the map, and the one frame
	/// afterwards lets the intro start.
	/// </summary>
	static void Menu(Action progress)
	{
		Host.LoadScene(Scenes.Launch);
		progress();
		Host.LoadScene(Scenes.Intro);
		Host.Frame();
	}

	// A mission from the map, its briefing's Play and the transition into the round.
	static PuzzleCanvas Play(int id)
	{
		// The wait here is longer than PlayMission's default of 1.3 seconds. RoundEngine is looked
		// up only after the wait, so it is the round scene's engine.
		PlayMission(id, 1.5f);
		return RoundEngine.puzzleCanvas;
	}

	[Fact]
	public void M1_MapShowsTheFirstMissionOpenLaterOnesLockedAndTheStarsWon()
	{
		LaunchToMenu();
		// On a fresh install only the first mission is open: it has no stars and shows its number.
		Assert.Equal("Mission 0 stars", Look(0));
		Assert.Equal("1", MapButton(0).missionNumber.text);
		// Every later map button shows the lock and hides its number, and "Fog 3" still covers the
		// map.
		for (int id = 1; id < Scenes.MapMissions; id++)
		{
			Assert.Equal("Mission locked", Look(id));
			Assert.False(MapButton(id).missionNumber.gameObject.activeSelf);
		}
		Assert.True(Find("Fog").transform.Find("Fog 3").gameObject.activeSelf);

		// A tap on a locked mission opens the LockedMission popup instead of the briefing.
		Choose(2);
		Assert.True(Popup(Popups.LockedMission).activeSelf);
		Assert.False(MissionSetUI.Instance.missionWindow.activeSelf);
		// The popup needs the one-second run after its Close before it is hidden.
		Host.Click(Find("Popups/LockedMission/Close"));
		Host.Run(1f);
		Assert.False(Popup(Popups.LockedMission).activeSelf);
		// The briefing's title counts from one, so mission 0 is "MISSION 1".
		Choose(0);
		Assert.True(MissionSetUI.Instance.missionWindow.activeSelf);
		Assert.Equal("MISSION 1", MissionSetUI.Instance.missionText.text);

		// Two stars go on the first mission and the third is unlocked directly. The map then shows
		// the third open with no stars, keeps the fourth locked and clears "Fog 3".
		Menu(() =>
		{
			PlayerInfo.Instance.SetStarsAchivedOnMission(0, 2);
			PlayerInfo.Instance.UnlockMission(2);
		});
		Assert.Equal("Mission 2 stars", Look(0));
		Assert.Equal("Mission 0 stars", Look(2));
		Assert.Equal("Mission locked", Look(3));
		Assert.False(Find("Fog").transform.Find("Fog 3").gameObject.activeSelf);
		// Host.Exceptions collects the script exceptions raised while frames ran, and every
		// passing test ends with it empty.
		NoScriptErrors();
	}

	[Fact]
	public void M2_BriefingListsTheGoalsAndPlayStartsTheRoundWithThatSet()
	{
		// Mission index 1 is unlocked before the map builds, so Choose(1) opens its briefing and
		// not the lock popup.
		Menu(() => PlayerInfo.Instance.UnlockMission(1));
		// Each UserBread gets a test sprite, so the balloon's picture can be compared by reference
		// with the bread the goal names.
		Bread[] buns = AssetList.Instance.UserBread;
		for (int i = 0; i < buns.Length; i++)
		{
			buns[i].image = Resources.Load<Sprite>("Test/bun " + i);
		}
		Choose(1);
		MissionSetUI briefing = MissionSetUI.Instance;
		Assert.True(briefing.missionWindow.activeSelf);
		Assert.Equal("MISSION 2", briefing.missionText.text);
		Assert.Equal("CUSTOMER 1", briefing.customerName.text);
		Assert.Equal("OBJECTIVES:", briefing.objectiveText.text);
		// The three sub-goals are time thresholds, shown in order as the rows' texts and all
		// unticked on a first visit.
		Assert.Equal(new[] { "8:00", "4:00", "2:00" }, Array.ConvertAll(briefing.missionSubSets, row => row.missionText.text));
		Assert.All(briefing.missionSubSets, row => Assert.False(row.toggle.isOn));
		MissionBalloonSystem balloons = briefing.missionBalloon;
		// Two goals show two balloons and hide the third. The first balloon is the sell count with
		// the third bun, and the second is the score goal as money: 2,000 points read "$20.00".
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(balloons.balloons, b => b.activeSelf));
		Assert.Equal("5", balloons.texts[0].text);
		Assert.Same(buns[2].image, balloons.images[0].sprite);
		Assert.Equal("$20.00", balloons.texts[1].text);
		Assert.Equal("Score", balloons.images[1].sprite.name);
		Text dialogue = briefing.autoType.GetComponent<Text>();
		// The dialogue types itself out over time, and four seconds are enough for the whole line.
		Host.Run(4f);
		Assert.Equal("Sell 5 of the third bread and score 2,000.", dialogue.text);
		// Another mission's briefing replaces the line with its own.
		Host.Click(briefing.missionWindow.transform.Find("Close").gameObject);
		Choose(0);
		Host.Run(4f);
		Assert.Equal("Bake and sell breads worth 3,000 points.", dialogue.text);
		Host.Click(briefing.missionWindow.transform.Find("Close").gameObject);
		// Reopening mission index 1 starts the typing over, so at first the line is incomplete.
		Choose(1);
		Assert.NotEqual("Sell 5 of the third bread and score 2,000.", dialogue.text);
		// A mouse press and release during the typing completes the line at once.
		Host.Mouse(true, Vector3.zero);
		Host.Frame();
		Host.Mouse(false, Vector3.zero);
		Assert.Equal("Sell 5 of the third bread and score 2,000.", dialogue.text);

		// Play shows the TransitionWindow in the same frame, with the same goal text, balloons and
		// customer picture.
		Host.Click(briefing.missionWindow.transform.Find("Play").gameObject);
		Host.Frame();
		TransitionWindow into = Object.FindObjectOfType<TransitionWindow>();
		Assert.Equal("Sell 5 of the third bread and score 2,000.", into.missionText.text);
		Assert.Equal("$20.00", into.missionBalloon.texts[1].text);
		Assert.Same(buns[2].image, into.missionBalloon.images[0].sprite);
		Assert.Equal("Customer 1 Image", into.customerImage[0].sprite.name);
		Host.Run(1f);
		// After one second the "Lift" round is active, the window is hidden and PlayerInfo holds
		// mission 1 as current.
		Assert.Equal("Lift", Host.ActiveScene);
		Assert.False(into.gameObject.activeSelf);
		Assert.Equal(1, PlayerInfo.Instance.PlayerCurrentMission);
		Assert.Equal(1, PlayerInfo.PlayerPlayStatus);
		NoScriptErrors();
	}

	[Fact]
	public void M3_SellingBreadsAdvancesTheSellGoalOfThatBreadOnly()
	{
		// The second mission (sell 5 of bread 2, score 2,000) on a saved board. The hand: 2 (the goal's bread), 1, 1 (the
		// columns' tops), 2 (saved): a row of 2s, a 1 set down, a diagonal of 1s, a row of 2s.
		Menu(() => PlayerInfo.Instance.UnlockMission(1));
		// The saved game is written after the menu exists and before Play, so the round resumes it
		// instead of dealing a new board.
		PlayerPrefs.SetString("PausedPuzzleGameData", "2000,345221,534221,451,0");
		PuzzleCanvas canvas = Play(1);
		MissionSystem missions = canvas.engine.mapMissionSystem;
		Mission sell = missions.missionSet.mission[0];
		// The bun resource is named by BreadSetArray's entry 2. The expected sprite therefore
		// follows the bread set in use, not a fixed bun.
		Sprite third = ((GameObject)Resources.Load("Breads/bun " + PlayerInfo.Instance.BreadSetArray[2])).GetComponent<Bread>().image;
		Assert.Same(third, Object.FindObjectOfType<Preload>().missionBalloon.images[0].sprite);
		Sprite customer = AssetList.Instance.CurrentMissionCustomer.image;
		ComboPopupSystem popups = canvas.engine.comboPopupSystem;
		Assert.Same(customer, popups.customerAnimator.GetComponentInChildren<SpriteRenderer>().sprite);
		Assert.Equal(MissionType.Sell, missions.ReturnCurrentMissionType());
		// The first drop matches the goal's bread, and the sell count jumps straight to 3.
		DropInto(2);
		Assert.Equal(3, missions.currentScore);
		// The next two drops score but add nothing to the sell count. The round's score is two
		// matches of 780 each: the first drop's and the diagonal's.
		DropInto(2);
		DropInto(0);
		Assert.Equal(3, missions.currentScore);
		Assert.Equal(2 * 780, canvas.engine.score.currentScore);
		Assert.False(sell.finished);

		// The last row of 2s takes the sell count past 5. A third 780-point match puts the score
		// past 2,000 as well, so both goals are met.
		DropInto(2);
		Assert.True(sell.finished);
		Assert.True(missions.IsMissionsComplete());
		// One frame later the order-complete popup is up, showing the mission's customer.
		Host.Frame();
		Assert.True(popups.orderBeforeCompletePopup.gameObject.activeSelf);
		Assert.Same(customer, popups.orderBeforeCompletePopup.spriteRandomizer.spriteRenderer.sprite);
		NoScriptErrors();
	}

	[Fact]
	public void M4_AWinByPlayRecordsItsStarsUnlocksTheNextAndTheMapKeepsThemAcrossARestart()
	{
		LaunchToMenu();
		PuzzleCanvas canvas = Play(0);
		// At most 60 drops are made, each into the column BestColumn picks, and the loop stops
		// once the round has ended.
		for (int i = 0; i < 60 && !canvas.engine.HasEnded(); i++)
		{
			DropInto(BestColumn(canvas));
		}
		// The wait goes on until the intro is active and the scene-switch cover is hidden, so the
		// menu's popups have opened.
		RunUntil(() => Host.ActiveScene == Scenes.Intro && !SceneSwitchAnimation.Instance.animator.gameObject.activeSelf);
		// A win by play records three stars and unlocks the next mission. As a first three-star
		// finish, it also opens the slot machine.
		Assert.Equal(3, Stars(0));
		Assert.False(PlayerInfo.Instance.CheckIfMissionLocked(1));
		Assert.True(Popup(Popups.SlotMachine).activeSelf);

		// After Host.Restart and a new launch, the map reads the stars and the unlock back from
		// the save.
		Host.Restart();
		LaunchToMenu();
		Assert.Equal("Mission 3 stars", Look(0));
		Assert.Equal("Mission 0 stars", Look(1));
		Assert.Equal("Mission locked", Look(2));
		Choose(0);
		// The won mission's briefing shows every sub-goal ticked.
		Assert.All(MissionSetUI.Instance.missionSubSets, row => Assert.True(row.toggle.isOn));
		NoScriptErrors();
	}

	static void RunUntil(Func<bool> done)
	{
		// The wait is bounded at 3,000 frames, so a condition that never holds lets the following
		// assertions fail instead of hanging the test. done is checked before each frame, so no
		// frame runs when it already holds.
		for (int i = 0; i < 3000 && !done(); i++)
		{
			Host.Frame();
		}
	}

	// The result's checklist once it has ticked its rows.
	static bool[] Ticks(Transform goals)
	{
		// 4.5 seconds let the checklist finish ticking. The toggles are read in hierarchy order.
		Host.Run(4.5f);
		return Array.ConvertAll(goals.GetComponentsInChildren<Toggle>(), tick => tick.isOn);
	}

	[Fact]
	public void M4_ResultWindowTicksTheGoalsMetAfterALossAndAWinAfterTheWonWindowTypesItsText()
	{
		// Three stars held already: a win opens the result, not the slot machine. A loss: one column stacked, revive declined.
		Menu(() => PlayerInfo.Instance.SetStarsAchivedOnMission(0, 3));
		// The cover object is held once, so the same object is watched across the scene loads.
		GameObject blacker = SceneSwitchAnimation.Instance.animator.gameObject;
		PuzzleCanvas canvas = Play(0);
		// Every drop goes into column 0 until that column fills and the revive popup appears, at
		// most 60 drops.
		for (int i = 0; i < 60 && !canvas.revivePopup.activeSelf; i++)
		{
			DropInto(0);
		}
		// Cancel declines the revive, so the round is lost.
		Host.Click(canvas.revivePopup.transform.Find("Cancel").gameObject);
		RunUntil(() => Host.ActiveScene == Scenes.Intro && !blacker.activeSelf);
		MissionWindow result = MissionWindow.Instance;
		Assert.True(result.missionWindow.activeSelf);
		Transform goals = result.missionWindow.transform.Find("Goals");
		// After the loss no goal is ticked, the completion mark is hidden and the customer picture
		// is the sad one.
		Assert.Equal(new[] { false, false, false }, Ticks(goals));
		Assert.False(goals.Find("completeObject").gameObject.activeSelf);
		Assert.Equal("Avatar 0 Sad", result.customerImage.sprite.name);
		Host.Click(result.missionWindow.transform.Find("Close").gameObject);
		Host.Run(1f);

		// A win; the "Won" window holds the load while it types the win text, then the exit clears it.
		canvas = Play(0);
		for (int i = 0; i < 60 && !canvas.engine.HasEnded(); i++)
		{
			DropInto(BestColumn(canvas));
		}
		Text won = blacker.transform.Find("Won/Text").GetComponent<Text>();
		RunUntil(() => Host.ActiveScene == Scenes.Intro);
		Host.Frames(5);
		Assert.True(won.gameObject.activeInHierarchy);
		// Five frames into the intro the "Won" text is still typing and ends in its colour tag's
		// closing, and the result's first tick is still off.
		Assert.EndsWith("start!</color>", won.text);
		result = MissionWindow.Instance;
		Assert.False(result.missionWindow.transform.Find("Goals/Goal 1/Tick").GetComponent<Toggle>().isOn);
		// Once "Won" hides, the text is the plain line. Once the cover is gone, the text is
		// emptied.
		RunUntil(() => !won.gameObject.activeInHierarchy);
		Assert.Equal("A fine start!", won.text);
		RunUntil(() => !blacker.activeSelf);
		Assert.Equal("", won.text);
		Assert.True(result.missionWindow.activeSelf);
		Assert.Equal("Mission 1", result.missionText.text);
		Assert.Equal("CUSTOMER 0", result.customerText.text);
		Assert.Equal("Customer 0 Image", result.customerImage.sprite.name);
		goals = result.missionWindow.transform.Find("Goals");
		// The result's checklist ticks only its first goal, while the three time rows are all on
		// and Play Next is enabled.
		Assert.Equal(new[] { true, false, false }, Ticks(goals));
		Assert.True(goals.Find("completeObject").gameObject.activeSelf);
		Assert.Equal(new[] { true, true, true }, Array.ConvertAll(result.missionSubSets, row => row.toggle.isOn));
		Assert.True(result.playNextButton.interactable);

		// Play Next shows the following mission's briefing within five seconds.
		Host.Click(result.playNextButton.gameObject);
		Host.Run(5f);
		Assert.True(MissionSetUI.Instance.missionWindow.activeSelf);
		Assert.Equal("MISSION 2", MissionSetUI.Instance.missionText.text);
		NoScriptErrors();
	}

	[Fact]
	public void M5_SkipCostsCoinsAndUnlocksTheNextMission()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(1600);
		Choose(0);
		// Declined first: its Close leaves coins and stars and the briefing as they were.
		Host.Click(MissionSetUI.Instance.finishMissionButton.gameObject);
		// Only the skip popup's Close is pressed here, and thirty frames let the popup hide before
		// it is checked.
		Host.Click(Find("Popups/SkipMission/Close"));
		Host.Frames(30);
		Assert.False(Popup(Popups.SkipMission).activeSelf);
		Assert.Equal(1600, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(0, Stars(0));
		Assert.True(MissionSetUI.Instance.missionWindow.activeSelf);

		Host.Click(MissionSetUI.Instance.finishMissionButton.gameObject);
		Assert.True(Popup(Popups.SkipMission).activeSelf);
		// The price text is filled one frame after the popup opens, with a thousands separator.
		Host.Frame();
		Assert.Equal("1,500", Find("Popups/SkipMission/Price").GetComponent<Text>().text);
		// Yes charges at once: 1,600 − 1,500 leaves 100 coins. It also records three stars on the
		// skipped mission and unlocks the next.
		Host.Click(Find("Popups/SkipMission/Yes"));

		Assert.Equal(100, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(3, Stars(0));
		Assert.False(PlayerInfo.Instance.CheckIfMissionLocked(1));
		Host.Run(5f);
		Assert.Equal("MISSION 2", MissionSetUI.Instance.missionText.text);
		Assert.Equal("Mission 3 stars", Look(0));
		Assert.Equal("Mission 0 stars", Look(1));

		// With mission index 1 now open, choosing it opens its briefing and no lock popup.
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Close").gameObject);
		Choose(1);
		Assert.False(Popup(Popups.LockedMission).activeSelf);
		Assert.Equal("MISSION 2", MissionSetUI.Instance.missionText.text);
		NoScriptErrors();
	}

	[Fact]
	public void M5_SkipIsRefusedWhenCoinsAreShort()
	{
		LaunchToMenu();
		// 1,000 coins fall short of the 1,500 price. Yes opens the coin store and leaves coins,
		// stars and the lock unchanged.
		PlayerInfo.Instance.AddBreadCurrency(1000);
		Choose(0);
		Host.Click(MissionSetUI.Instance.finishMissionButton.gameObject);
		Host.Frame();
		Host.Click(Find("Popups/SkipMission/Yes"));

		Assert.True(Popup(Popups.CoinInAppPurchasePopup).activeSelf);
		Assert.Equal(1000, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(0, Stars(0));
		Assert.True(PlayerInfo.Instance.CheckIfMissionLocked(1));
	}

	[Fact]
	public void M6_CustomerAttacksEveryTenMovesInTheMissionRound()
	{
		// Mission index 2 is unlocked before the map builds, then played.
		Menu(() => PlayerInfo.Instance.UnlockMission(2));
		PuzzleCanvas canvas = Play(2);
		CustomerAttackSystem attack = canvas.customerAttackSystem;
		for (int move = 0; move < 9; move++)
		{
			DropInto(BestColumn(canvas));
		}
		// After nine drops the attack counter reads "1" and no special is running.
		Assert.Equal("1", attack.text.text);
		Assert.False(canvas.IsSpecialActivated());

		// The tenth drop shows "10" and starts the customer's attack, which has ended four seconds
		// later.
		DropInto(BestColumn(canvas));
		Assert.Equal("10", attack.text.text);
		Assert.True(attack.customerAttack.isActivated);
		Host.Run(4f);
		Assert.False(canvas.IsSpecialActivated());
		NoScriptErrors();
	}
}
