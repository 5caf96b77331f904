/*
 * Tests the menu's economy and services: lives, coin purchases, the daily bonus streak, the slot
 * machine, rewarded video, leaderboard sign-in, sharing, the banner and the cheat panel. Each test
 * launches to the menu and drives the game with Host clicks and frames. It writes PlayerPrefs keys
 * directly to fake saved state or time that has passed, then reads the results back from
 * PlayerInfo, LifeSystem and the popups under GameSystem's "Popups" child. Billing, AdNetwork,
 * Social, LocalNotification and AnalyticsService are set up and observed through their static
 * members, such as Billing.paid, AdNetwork.ready and Billing.requested.
 */
using System;
using System.IO;
using StandIn.Ads;
using StandIn.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
	static GameObject Popup(string path)
	{
		// Paths are relative to the GameSystem instance's "Popups" child and may go deeper, e.g.
		// "DailyBonus/collectButton".
		return GameSystem.Instance.transform.Find("Popups/" + path).gameObject;
	}

	static int Coins
	{
		get { return PlayerInfo.Instance.PlayerBreadCurrency; }
	}

	static int Lives
	{
		get { return LifeSystem.Instance.GetCurrentLives(); }
	}

	// The time away from a quit: the saved quit time moves back, as the device's clock would move on.
	static void Away(int seconds)
	{
		// LostTime holds a DateTime as its ToBinary value written in decimal. Moving it back by
		// the given seconds makes the next launch count that much time since the quit, so this is
		// called only after a launch has saved the key.
		DateTime quit = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LostTime")));
		PlayerPrefs.SetString("LostTime", quit.AddSeconds(-seconds).ToBinary().ToString());
	}

	// A round of the example's mission won by play within its tightest star quota (three stars), back to the menu.
	static void WinRound(int mission)
	{
		PlayMission(mission);
		// At most 40 drops are made, each into the column BestColumn picks, and the loop stops
		// once the round ends.
		for (int drop = 0; drop < 40 && !RoundEngine.HasEnded(); drop++)
		{
			DropInto(BestColumn(RoundEngine.puzzleCanvas));
		}
		// Up to 30 batches of 30 frames run until the intro is active. The frame after them lets
		// the menu open its popups.
		for (int i = 0; i < 30 && Host.ActiveScene != Scenes.Intro; i++)
		{
			Host.Frames(30);
		}
		Host.Frame();
	}

	[Fact]
	public void E5_ALifeBoughtWithCoinsThenLivesRefillOverTime()
	{
		LaunchToMenu();
		// Two lives spent, then a restart, so the next launch reads 3 lives from the save.
		LifeSystem.Instance.DeductLife(2);
		Host.Restart();
		LaunchToMenu();
		Assert.Equal(3, Lives);
		// A life costs 300. With no coins, the tap opens the coin store and the count stays at 3.
		Assert.Equal("300", Find("Menu/BuyLife/Price").GetComponent<Text>().text);
		Host.Click(Find("Menu/BuyLife"));
		Assert.True(Popup("CoinInAppPurchasePopup").activeSelf);
		Assert.Equal(3, Lives);

		// With 1,000 coins the same tap leaves 700 and four lives, and shows the lives popup.
		PlayerInfo.Instance.AddBreadCurrency(1000);
		Host.Click(Find("Menu/BuyLife"));
		Assert.Equal(700, Coins);
		Assert.Equal(4, Lives);
		Assert.True(Popup("LivesPopup").activeSelf);
		Assert.Equal("4", Popup("LivesPopup/Lives").GetComponent<Text>().text);

		// Sixteen seconds bring the fifth life. One second more lets the timer text read "FULL".
		Host.Run(16f);
		Assert.Equal(5, Lives);
		Host.Run(1f);
		Assert.Equal("FULL", Popup("LivesPopup/Time").GetComponent<Text>().text);
		NoScriptErrors();
	}

	[Fact]
	public void E5_TimeAwayIsCreditedInWholeIntervalsUpToTheMax()
	{
		LaunchToMenu();
		// Four lives spent leave 1. Forty seconds away are credited in whole intervals for 3
		// lives, and the leftover part still counts toward the next life, which comes six seconds
		// later.
		LifeSystem.Instance.DeductLife(4);
		Host.Restart();
		Away(40);
		LaunchToMenu();
		Assert.Equal(3, Lives);
		Host.Run(6f);
		Assert.Equal(4, Lives);

		LifeSystem.Instance.DeductLife(4);
		Host.Restart();
		// Two hours away bring far more intervals than needed, yet the lives stop at the maximum
		// of 5.
		Away(2 * 3600);
		LaunchToMenu();
		Assert.Equal(5, Lives);
	}

	[Fact]
	public void E6_PurchaseIsRefusedUnpaidAndCreditedOnlyWhenPaid()
	{
		// While unpaid, the purchase request is recorded under its product id but no coins are
		// credited.
		LaunchToMenu();
		Host.Click(Find("Menu/Store"));
		GameObject buy = Popup("CoinInAppPurchasePopup/coins1000/Buy");
		Host.Click(buy);
		Assert.Equal(new[] { "com.example.bakery.coins1000" }, Billing.requested);
		Assert.Equal(0, Coins);

		// An unpaid remove-ads purchase leaves the banner flag set.
		Host.Click(Popup("CoinInAppPurchasePopup/removeAds/Buy"));
		Assert.True(AdsSystem.Instance.shouldShowBannerAd);
		// Restore calls the billing restore once and hides its panel button.
		Host.Click(Popup("CoinInAppPurchasePopup/Restore"));
		Assert.Equal(1, Billing.restoreCount);
		Assert.False(Popup("CoinInAppPurchasePopup/RestorePanelButton").activeSelf);

		// With Billing.paid set, the same buy credits the 1,000 coins.
		Billing.paid = true;
		Host.Click(buy);
		Assert.Equal(1000, Coins);
		NoScriptErrors();
	}

	[Fact]
	public void E7_FiveDayStreakPaysEachDayThenTheBonusWithAReminder()
	{
		Host.Platform = RuntimePlatform.Android;
		LaunchToMenu();
		Host.Click(Find("Menu/DailyBonus"));
		GameObject collect = Popup("DailyBonus/collectButton");
		// Each day pays its own amount. Five days make 100 + 150 + 200 + 250 + 300 = 1,000, and
		// the streak bonus adds another 1,000 afterwards.
		int[] days = { 100, 150, 200, 250, 300 };
		int expected = 0;
		for (int day = 1; day <= 5; day++)
		{
			if (day > 1)
			{
				// The next day: the time saved at the last claim has passed, and the player comes back to the app.
				PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
				// Pausing and resuming the app makes the game read DailyBonusTime again, and the
				// frame lets it refresh the popup.
				Host.Pause(true);
				Host.Pause(false);
				Host.Frame();
			}
			Host.Click(collect);
			expected += days[day - 1];
			Assert.Equal(expected, Coins);
			Assert.Equal(days[day - 1].ToString(), RewardItems.Instance.amountText.text);
			Assert.True(Popup("DailyBonus/dailyBonusToggle" + (day - 1)).GetComponent<Toggle>().isOn);

			// A second tap, one frame later, pays nothing more for the same day.
			Host.Frame();
			Host.Click(collect);
			Assert.Equal(expected, Coins);
			Host.Click(Popup("ReceiveReward/Close"));
		}

		Host.Run(4f);
		Assert.Equal(expected + 1000, Coins);
		// After the five-day bonus, the streak counter is back at 0, the next claim is about a day
		// away and reminder 1 is due in 24 hours.
		Assert.Equal(0, PlayerInfo.Instance.DailyBonusCounter);
		Assert.True(PlayerInfo.Instance.DailyBonusTime > DateTime.Now.AddHours(23));
		Assert.Equal(TimeSpan.FromHours(24), LocalNotification.Find(1).delay);
		NoScriptErrors();
	}

	[Fact]
	public void E7_AMissedDayRestartsTheStreakAndTheFirstBonusOpensOnlyByHand()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		// The streak stood at 3 and the last claim was two days ago. The launch opens the popup by
		// itself, and the claim pays day one's 100, setting the counter to 1.
		PlayerPrefs.SetInt("DailyBonusCounter", 3);
		PlayerPrefs.SetInt("FirstTimeCollectedDailyBonus", 1);
		PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddDays(-2).ToBinary().ToString());
		LaunchToMenu();
		Assert.True(Popup("DailyBonus").activeSelf);
		Host.Click(Popup("DailyBonus/collectButton"));
		Assert.Equal(100, Coins);
		Assert.Equal(1, PlayerInfo.Instance.DailyBonusCounter);
		// The reminder's delay falls just under 24 hours, because time has passed since it was
		// computed.
		Assert.InRange(LocalNotification.Find(1).delay.TotalHours, 23.9, 24);

		// A fresh Host and launch with today's bonus claimed: the popup stays closed.
		Host.Reset();
		Scenes.Register();
		LaunchToMenu();
		Assert.False(Popup("DailyBonus").activeSelf);
	}

	[Fact]
	public void E7_ClosingThePopupWhileTheStreakBonusAnimatesStillPaysItAndStartsANewStreak()
	{
		// Counter 4, so this claim is day five's 300, and it starts the 1,000 streak bonus.
		PlayerPrefs.SetInt("DailyBonusCounter", 4);
		PlayerPrefs.SetInt("FirstTimeCollectedDailyBonus", 1);
		PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
		LaunchToMenu();
		Host.Click(Popup("DailyBonus/collectButton"));
		Host.Click(Popup("ReceiveReward/Close"));
		Host.Run(0.2f);
		// Closing the popup 0.2 seconds into the bonus animation still pays the bonus and resets
		// the counter.
		Host.Click(Popup("DailyBonus/Close"));
		Host.Run(4f);
		Assert.Equal(300 + 1000, Coins);
		Assert.Equal(0, PlayerInfo.Instance.DailyBonusCounter);

		// The next day's claim starts a new streak at 100.
		PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
		Host.Click(Find("Menu/DailyBonus"));
		Host.Click(Popup("DailyBonus/collectButton"));
		Assert.Equal(1300 + 100, Coins);
		NoScriptErrors();
	}

	[Fact]
	public void E8_SlotMachineAfterAFirstThreeStarFinishPaysAndSpinsAgain()
	{
		LaunchToMenu();
		SlotMachine slot = Popup("SlotMachine").GetComponent<SlotMachine>();
		// Mission indices 0 and 1 are each won with three stars for the first time. Each time the
		// slot machine shows and the menu's daily bonus button is hidden while it is up.
		for (int round = 0; round < 2; round++)
		{
			WinRound(round);
			Assert.Equal(3, PlayerInfo.Instance.GetStarsAchievedOnMission(round));
			Assert.True(slot.gameObject.activeSelf);
			Assert.False(Find("Menu/DailyBonus").activeSelf);
			int coins = Coins;
			int lives = Lives;
			Host.Click(slot.button.gameObject);
			Host.Run(12f);

			Assert.True(slot.closeButton.activeSelf);
			// The text names whichever prize grew. Coins use a thousands separator, e.g. "(+1,000)
			// Coins", otherwise it shows the lives gained as Energy.
			string won = Coins > coins ? "(+" + (Coins - coins).ToString("N0") + ") Coins" : "(+" + (Lives - lives) + ") Energy";
			Assert.Equal(won, slot.displayText.text);
			Host.Click(slot.closeButton);
			Host.Run(1f);
			Assert.False(slot.gameObject.activeSelf);
			Assert.True(Find("Menu/DailyBonus").activeSelf);
		}

		// Winning mission 0 again, with its three stars already held, brings no slot machine.
		WinRound(0);
		Assert.False(slot.gameObject.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void E9_RewardedVideoPaysCoinsOnceWatched()
	{
		// With an ad ready, the video pays 200 coins at once and shows the reward popup.
		LaunchToMenu();
		Host.Click(Find("Menu/WatchVideo"));
		Assert.Equal(200, Coins);
		Assert.True(Popup("ReceiveReward").activeSelf);
		Assert.Equal("200", RewardItems.Instance.amountText.text);

		// Once AdNetwork.ready is false, one frame updates the button's label, and a tap then pays
		// nothing.
		AdNetwork.ready = false;
		Host.Frame();
		Assert.Equal("CHECK\nLATER", Find("Menu/WatchVideo/Label").GetComponent<Text>().text);
		Host.Click(Find("Menu/WatchVideo"));
		Assert.Equal(200, Coins);
		NoScriptErrors();
	}

	// What the game writes to the log while act runs.
	static string Logged(Action act)
	{
		// Output is captured by swapping Console.Out. The finally block puts the old writer back
		// even when act throws, so later output is not lost in this writer.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void X1_BestScoreReportAndBoardStopAtTheRefusedSignIn()
	{
		LaunchToMenu();
		// With sign-in refused, the leaderboard tap only logs the failure and shows no board.
		Assert.Contains("Failed to authenticate", Logged(() => Host.Click(Find("Menu/Leaderboard"))));
		Assert.Equal(0, Social.leaderboardShownCount);

		// A stored best of 12345 is logged as 123, with the last two digits dropped. The NewLine
		// in the check keeps a longer number from matching, and nothing is reported because
		// authentication fails.
		PlayerPrefs.SetInt("WhatBreadEndlessLift_hiscore", 12345);
		string round = Logged(() => PlayMission(0));
		Assert.Contains("Reporting Score | 123" + Environment.NewLine, round);
		Assert.Contains("Authentication failed", round);
		Assert.Empty(Social.reportedScores);
		Assert.False(Social.localUser.authenticated);
		Assert.Null(AnalyticsService.Last("registerName"));
		NoScriptErrors();
	}

	[Fact]
	public void X2_ShareWritesThePngAndSendsTheShareIntent()
	{
		LaunchToMenu();
		// An old file is put at the screenshot path, so the header check proves that it was
		// rewritten.
		string png = Path.Combine(Application.persistentDataPath, "screenshot.png");
		File.WriteAllText(png, "old");
		Host.Click(Find("Menu/Share"));
		// The banner is hidden during the share and is back after 2.5 seconds.
		Assert.False(AdNetwork.bannerVisible);
		Host.Frame();

		// The first four bytes are the start of the PNG signature.
		byte[] bytes = File.ReadAllBytes(png);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes[0..4]);
		// The last startActivity call wraps the intent in a chooser, and one putExtra carries the
		// share text.
		AndroidJavaCall start = AndroidJavaObject.Calls.FindLast(c => c.member == "startActivity");
		Assert.Contains("createChooser", start.ToString());
		Assert.Contains(AndroidJavaObject.Calls, c => c.member == "putExtra" && c.args[1] is string text && text.Contains("#WhatBread"));
		Host.Run(2.5f);
		Assert.True(AdNetwork.bannerVisible);
		NoScriptErrors();
	}

	[Fact]
	public void X3_BannerAndMoreGamesUntilAdsAreRemoved()
	{
		LaunchToMenu();
		// With ads on, the banner shows and the bottom bar sits 1.5 units up. More Games is logged
		// by the ad network.
		Assert.True(AdNetwork.bannerVisible);
		Assert.Equal(1.5f, Find("Menu/BottomBar").transform.position.y);
		Host.Click(Find("Menu/MoreGames"));
		Assert.Contains("more games", AdNetwork.Log);

		// A paid remove-ads purchase takes effect after a restart: no banner, and the bottom bar
		// at 0.
		Billing.paid = true;
		Host.Click(Find("Menu/Store"));
		Host.Click(Popup("CoinInAppPurchasePopup/removeAds/Buy"));
		Host.Restart();
		LaunchToMenu();
		Assert.False(AdNetwork.bannerVisible);
		Assert.Equal(0f, Find("Menu/BottomBar").transform.position.y);
		NoScriptErrors();
	}

	[Fact]
	public void X4_CheatPanelChangesLivesCoinsAndResetsTheSave()
	{
		LaunchToMenu();
		// Two PayLife taps take two lives, AddLife gives one back, AddBreadCurrency gives 1,000
		// and WatchAdForCurrency opens the WatchAd popup.
		Assert.Equal("Insert Name here", Find("Menu/Cheats/playerName").GetComponent<Text>().text);
		Host.Click(Find("Menu/Cheats/PayLife"));
		Host.Click(Find("Menu/Cheats/PayLife"));
		Assert.Equal(3, Lives);
		Host.Click(Find("Menu/Cheats/AddLife"));
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		Assert.Equal(4, Lives);
		Assert.Equal(1000, Coins);
		Host.Click(Find("Menu/Cheats/WatchAdForCurrency"));
		Assert.True(Popup("WatchAd").activeSelf);
		// In a round, the AdvanceMission cheat moves the mission set to id 1.
		PlayMission(0);
		Host.Click(Find("Cheats/AdvanceMission"));
		Assert.Equal(1, MissionSystem.Instance.missionSet.missionId);

		PauseHome();
		// ResetPrefs deletes the saved coins and lives. One frame later the comic scene is active,
		// with still only one GameSystem.
		Host.Click(Find("Menu/Cheats/ResetPrefs"));
		Host.Frame();
		Assert.Equal("ComicScene", Host.ActiveScene);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GameSystem>());
		Assert.False(PlayerPrefs.HasKey("PlayerBreadCurrency"));
		Assert.False(PlayerPrefs.HasKey("PlayerLife"));
		NoScriptErrors();
	}
}
