/*
 * Drives the game's shell on a test host through scripted frames, clicks, key presses, touches and
 * drags. It then checks scene changes, active objects, animator states, recorded one-shot sounds,
 * saved preferences and analytics events. Small helpers press the back key, find settings toggles
 * and their labels under the settings page, and list the clip names of recorded UI one-shots.
 * Several tests write a preference or click a setting, restart the host and relaunch to check that
 * the saved value is read back. HomePlay chains the home Play button into the briefing's Play, so
 * every round test enters a round the same way.
 */
using System.Linq;
using StandIn.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShellTests : GameTest
{
	/// <summary>
	/// Escape is held for one frame so the press falls inside a frame update. The release is left
	/// for whatever the caller runs next.
	/// </summary>
	static void BackKey()
	{
		Host.Key(KeyCode.Escape, true);
		Host.Frame();
		Host.Key(KeyCode.Escape, false);
	}

	/// <summary>
	/// Settings rows are found by name under the settings page, so renaming a row or moving the
	/// page breaks every settings test.
	/// </summary>
	static Toggle Setting(string name)
	{
		return Find("Menu/Settings/SettingsPage/" + name).GetComponent<Toggle>();
	}

	/// <summary>
	/// The asserted texts keep a trailing space after MUSIC ON and MUSIC OFF, so comparisons must
	/// match it exactly.
	/// </summary>
	static string Label(string setting)
	{
		return Find("Menu/Settings/SettingsPage/" + setting + "/Label").GetComponent<Text>().text;
	}

	/// <summary>
	/// Clip names come back in the order of the oneShots list, and the sound tests compare that
	/// order with their click order.
	/// </summary>
	static string[] Sounds()
	{
		return UIAudioLibrary.current.GetComponent<AudioSource>().oneShots.Select(s => s.clip.name).ToArray();
	}

	[Fact]
	public void S1_FirstLaunchPlaysTheComicIntoIntroAndKeepsOneRoot()
	{
		Host.LoadScene(Scenes.Launch);
		// The warm-up object is captured before the first frame, while it is still active.
		GameObject warmUp = Find("ShaderWarmUp");
		Chapter chapter = Object.FindObjectOfType<Chapter>();
		Assert.True(warmUp.activeSelf);

		// After one frame the comic shows only the first page's bakery panel, the warm-up is off,
		// no PreInit remains and the persistent root has its fixed name.
		Host.Frame();
		Assert.True(chapter.transform.Find("Page1/Bakery").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page1/Oven").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page2").gameObject.activeSelf);
		Assert.False(warmUp.activeSelf);
		Assert.True(Find("PreInit") == null);
		Assert.Equal("[Persistent Objects]", GameSystem.Instance.name);
		// At 8.2 s the comic is on its second page while Launch is still the active scene. At 4.5
		// s more, 12.7 s in all, Intro is active.
		Host.Run(8.2f);
		Assert.True(chapter.transform.Find("Page2/Rush").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page1").gameObject.activeSelf);
		Assert.Equal(Scenes.Launch, Host.ActiveScene);

		Host.Run(4.5f);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		// Unity's overloaded == reports a destroyed object as null, so this shows the chapter was
		// destroyed with the launch scene.
		Assert.True(chapter == null);
		// An unskipped run stores the string True and logs the cinematic event with skipped set to
		// false.
		Assert.Equal("True", PlayerPrefs.GetString("PlayedIntroComicAndFinished"));
		Assert.Equal(false, AnalyticsService.Last("cinematic").parameters["skipped"]);
		Assert.False(Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		// Only one persistent root survives the scene switch.
		Assert.Single(Object.FindObjectsOfType<GameSystem>());
		NoScriptErrors();
	}

	[Fact]
	public void S1_LaterLaunchSkipsTheComicAndShowsTheLogoOncePerLaunch()
	{
		// With the comic marked as finished before a restart, no ComicSystem is created and one
		// frame reaches Intro.
		PlayerPrefs.SetString("PlayedIntroComicAndFinished", "True");
		Host.Restart();
		Host.LoadScene(Scenes.Launch);
		Assert.Null(Object.FindObjectOfType<ComicSystem>());
		Host.Frame();
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		GameObject logo = Find("Splash").transform.Find("Logo").gameObject;
		Assert.True(logo.activeSelf);
		// At 3.5 s the logo is still fully opaque, and by 4.5 s it is off.
		Host.Run(3.5f);
		Assert.Equal(1f, logo.GetComponent<CanvasGroup>().alpha);
		Host.Run(1f);
		Assert.False(logo.activeSelf);

		// Reloading Intro, or loading index 0 (which returns to Intro within two frames), does not
		// show the logo again and leaves a single persistent root.
		Application.LoadLevel(Scenes.Intro);
		Host.Frame();
		Assert.False(Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		Application.LoadLevel(0);
		Host.Frames(2);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Assert.Single(Object.FindObjectsOfType<GameSystem>());

		// A fresh restart shows the logo again, so it appears once per launch.
		Host.Restart();
		Host.LoadScene(Scenes.Launch);
		Host.Frame();
		Assert.True(Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void S1_HoldingATouchSkipsTheComicToItsEnd()
	{
		Host.LoadScene(Scenes.Launch);
		// At 9.5 s the comic is on its second page (see the first test) when a stationary touch
		// with a 0.6 s delta is fed in.
		Host.Run(9.5f);
		Host.Touches(new Touch { deltaTime = 0.6f, phase = TouchPhase.Stationary });
		Host.Frame();
		// The skip is not immediate: Launch is still active after one frame and Intro is active
		// two frames later, with the event logged as skipped.
		Assert.Equal(Scenes.Launch, Host.ActiveScene);
		Host.Frame();
		Host.Frame();
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Assert.Equal(true, AnalyticsService.Last("cinematic").parameters["skipped"]);
	}

	// The home Play walks to the latest mission's briefing, whose Play checks the lives and starts the round.
	static void HomePlay()
	{
		Host.Click(Find("Menu/Menus/HomeMenu/Play"));
		// The walk to the briefing gets 4 s, and the assert fails if the window is not open by
		// then.
		Host.Run(4f);
		Assert.True(MissionSetUI.Instance.missionWindow.activeSelf);
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
	}

	[Fact]
	public void S2_HomePlayGoesThroughTheTransitionAndThePauseMenusHomeComesBack()
	{
		LaunchToMenu();
		// The scene-switch animator lives under the persistent root, so inactive children are
		// included in the lookup.
		Animator blacker = GameSystem.Instance.GetComponentInChildren<SceneSwitchAnimationAnimator>(true).animator;
		// The menu music player is kept so the test can later show that it was destroyed.
		MusicPlayer music = MusicPlayer.current;
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		HomePlay();
		Host.Frame();
		// One frame after Play the blacker is active and entering with Type 2, Whoosh In has
		// played, and Intro is still loaded.
		Assert.True(blacker.gameObject.activeSelf);
		Assert.Equal("FullBlackerAnimationEnter", blacker.lastPlayedState);
		Assert.Equal(2, blacker.GetInteger("Type"));
		Assert.Contains("Whoosh In", Sounds());
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		NoScriptErrors();

		// Lift is active 0.6 s later. After 1.5 s more the exit state has played and the blacker
		// is off again.
		Host.Run(0.6f);
		Assert.Equal("Lift", Host.ActiveScene);
		Host.Run(1.5f);
		Assert.Equal("FullBlackerAnimationExit", blacker.lastPlayedState);
		Assert.Contains("Whoosh Out", Sounds());
		Assert.False(blacker.gameObject.activeSelf);
		Assert.True(music == null);

		Host.Click(Find("Pause/PauseButton"));
		Host.Click(Find("Pause/PauseMenu/Home"));
		Host.Frame();
		// Going Home from the pause menu uses Type 1, returns to Intro after 0.6 s and plays the
		// menu theme again one second later.
		Assert.Equal(1, blacker.GetInteger("Type"));
		Host.Run(0.6f);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Host.Run(1f);
		Assert.Equal("Menu Theme", MusicPlayer.current.GetComponent<AudioSource>().clip.name);
		NoScriptErrors();
	}

	[Fact]
	public void S3_BackKeyClosesTheTopMostScreenElseOpensTheQuitDialog()
	{
		LaunchToMenu();
		GameObject quit = Find("Menu/QuitDialog");
		Assert.False(quit.activeSelf);
		// With nothing else open, the back key opens the quit dialog and a second press closes it.
		BackKey();
		Assert.True(quit.activeSelf);
		BackKey();
		Assert.False(quit.activeSelf);

		// With the gallery open, back returns to home instead of opening the quit dialog.
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		BackKey();
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(quit.activeSelf);

		// Buying the set tile with index 1 opens the confirmation popup. Back hides it about a
		// second later, and still does not open the quit dialog.
		Host.Click(Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1).transform.Find("BuyButton").gameObject);
		GameObject popup = Find("Popups/BuyConfirmationPopup");
		Assert.True(popup.activeSelf);
		BackKey();
		Host.Run(1f);
		Assert.False(popup.activeSelf);
		Assert.False(quit.activeSelf);
		BackKey();
		Assert.True(quit.activeSelf);
		Host.Click(quit.transform.Find("Yes").gameObject);
		Assert.True(Application.quitRequested);
		NoScriptErrors();
	}

	[Fact]
	public void S4_MenuButtonsOpenOneMenuAndCloseTheOthers()
	{
		// S8 shows the top-bar Shop button disabled on a fresh save but enabled at status 2, and
		// the Shop click below needs that.
		PlayerPrefs.SetInt("PlayerPlayStatus", 2);
		LaunchToMenu();
		CanvasGroup topBar = Object.FindObjectOfType<TopBarScript>().GetComponent<CanvasGroup>();
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(1f, topBar.alpha);

		// Opening the gallery hides home, fades the top bar to alpha 0 and sets the Menus
		// animator's Enable flag. Its Home button restores home and the top bar.
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		Assert.False(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.True(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(0f, topBar.alpha);
		Assert.True(Find("Menu/Menus").GetComponent<Animator>().GetBool("Enable"));
		Host.Click(Find("Menu/Menus/GalleryMenu/HomeButton"));
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(1f, topBar.alpha);

		// The top-bar Shop button leads to the same gallery menu.
		Host.Click(Find("Menu/TopBar/Bar/Shop"));
		Assert.True(Find("Menu/Menus/GalleryMenu").activeSelf);
		Host.Click(Find("Menu/Menus/GalleryMenu/HomeButton"));

		// Settings open and close through animator states rather than menu swaps, and fade the top
		// bar the same way.
		Animator settings = Find("Menu/Settings").GetComponent<Animator>();
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Assert.Equal("Open", settings.lastPlayedState);
		Assert.True(Find("Menu/Settings/SettingsPage").activeSelf);
		Assert.Equal(0f, topBar.alpha);
		Host.Click(Find("Menu/Settings/SettingsPage/Close"));
		Assert.Equal("Close", settings.lastPlayedState);
		Assert.Equal(1f, topBar.alpha);

		Host.Click(Find("Menu/Menus/HomeMenu/CreditsButton"));
		Assert.True(Find("Menu/Credits").activeSelf);
		// Back closes the credits without opening the quit dialog.
		BackKey();
		Assert.False(Find("Menu/Credits").activeSelf);
		Assert.False(Find("Menu/QuitDialog").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void S5_SettingToggledInThePanelIsKeptAfterARestartAndReadByTheGame()
	{
		LaunchToMenu();
		// Fresh defaults are music on, medium graphics, sparkles off, the middle status sprite and
		// the windmill animator off.
		Assert.True(Setting("Music").isOn);
		Assert.Equal("MUSIC ON ", Label("Music"));
		Assert.Equal("GRAPHICS MEDIUM", Label("Visuals"));
		Assert.False(Find("Menu/Decor/Sparkles").activeSelf);
		Image status = Find("Menu/TopBar/Bar/GraphicsStatus").GetComponent<Image>();
		Sprite[] levels = status.GetComponent<SettingsOverheadStatus>().intImages;
		Assert.Same(levels[1], status.sprite);
		Assert.False(Find("Menu/Decor/Windmill").GetComponent<Animator>().enabled);
		// Music is turned off, Visuals is clicked once to go from medium to high, and Battery is
		// turned on. After a frame the labels, status sprite and decor follow, and the frame-rate
		// target reads 30.
		Host.Click(Setting("Music").gameObject);
		Host.Click(Find("Menu/Settings/SettingsPage/Visuals"));
		Host.Click(Setting("Battery").gameObject);
		Host.Frame();
		Assert.Equal("MUSIC OFF ", Label("Music"));
		Assert.Equal("GRAPHICS HIGH", Label("Visuals"));
		Assert.True(Find("Menu/Decor/Sparkles").activeSelf);
		Assert.Same(levels[2], status.sprite);
		Assert.True(Find("Menu/Decor/Windmill").GetComponent<Animator>().enabled);
		Assert.Equal(30, Application.targetFrameRate);
		// The prefs file stores each key and value separated by a tab.
		Assert.Contains("SettingsMusic\t0", PrefsFile);

		// After a restart the toggles, decor, silent music and frame rate are rebuilt from the
		// saved values, and Visuals is stored as 2.
		Host.Restart();
		LaunchToMenu();
		Assert.False(Setting("Music").isOn);
		Assert.True(Setting("Sound").isOn);
		Assert.Equal("GRAPHICS HIGH", Label("Visuals"));
		Assert.True(Find("Menu/Decor/Sparkles").activeSelf);
		Assert.False(MusicPlayer.current.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Contains("SettingsMusic\t0", PrefsFile);
		Assert.Contains("SettingsVisuals\t2", PrefsFile);
		NoScriptErrors();
	}

	[Fact]
	public void S5_PositionCrowdAndGraphicsSettingsApplyInTheRound()
	{
		LaunchToMenu();
		// Position starts on, and Crowd is turned off before the round.
		Assert.True(Setting("Position").isOn);
		Host.Click(Setting("Crowd").gameObject);
		HomePlay();
		Host.Run(2f);
		// With Position on, the room and baker are mirrored by a negative x scale, the crowds and
		// bakery animator are off, and the tray sits at positive x with a negative y scale.
		Assert.True(Find("Room").transform.localScale.x < 0);
		Assert.True(Find("PuzzleCanvas/Baker").transform.localScale.x < 0);
		Assert.False(Find("PuzzleCanvas/Crowd/Crowds").activeSelf);
		Assert.False(Find("Room/Bakery").GetComponent<Animator>().enabled);
		Transform tray = Find("Room/Tray").transform;
		Assert.Equal(new Vector3(3.08f, -1.09f, -2.67f), tray.localPosition);
		Assert.Equal(-2.615103f, tray.localScale.y);

		PauseHome();
		// With Position off, the tray moves to the opposite x and a higher y, and its y scale
		// turns positive.
		Host.Click(Setting("Position").gameObject);
		HomePlay();
		Host.Run(2f);
		tray = Find("Room/Tray").transform;
		Assert.Equal(new Vector3(-3.08f, -0.42f, -2.67f), tray.localPosition);
		Assert.Equal(2.615103f, tray.localScale.y);
		NoScriptErrors();
	}

	/// <summary>
	/// Each row pairs the Battery setting with the visuals level expected after five seconds in the
	/// round.
	/// </summary>
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void S5_SustainedLagInTheRoundDropsTheGraphicsUnlessTheBatteryIsSaved(bool saving, int visuals)
	{
		LaunchToMenu();
		if (saving)
		{
			Host.Click(Setting("Battery").gameObject);
		}
		HomePlay();
		Host.Run(1f);
		GameObject fps = Find("Hud/Fps");
		// The Fps text begins with the same version text that the settings page shows.
		Assert.StartsWith("v0.16a", fps.GetComponent<Text>().text);
		// At five seconds the Fps text is hidden. Visuals then read 0 with the alert shown when
		// Battery is off, or stay at 1 with no alert when it is on.
		Host.Run(4f);
		Assert.False(fps.activeSelf);
		Assert.Equal(visuals, GameSettings.GetVisuals());
		Assert.Equal(visuals == 0, Find("Hud/GraphicsAlert").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void S6_MusicFollowsTheMusicSettingAndClicksTheSoundSetting()
	{
		LaunchToMenu();
		AudioSource music = MusicPlayer.current.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.True(music.loop);
		Assert.Equal("Menu Theme", music.clip.name);
		// Turning Music off stops the looping menu theme within a frame, and turning it back on
		// restarts it.
		Host.Click(Setting("Music").gameObject);
		Host.Frame();
		Assert.False(music.isPlaying);
		Host.Click(Setting("Music").gameObject);
		Host.Frame();
		Assert.True(music.isPlaying);

		// Clearing the recorded one-shots first leaves only this test's clicks in Sounds().
		UIAudioLibrary.current.GetComponent<AudioSource>().oneShots.Clear();
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Host.Click(Find("Menu/Settings/SettingsPage/Close"));
		Assert.Equal(new[] { "Confirm", "Cancel" }, Sounds());
		// Clicking the Sound toggle adds no one-shot, and the next Settings click still adds
		// Confirm.
		Host.Click(Setting("Sound").gameObject);
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Assert.Equal(new[] { "Confirm", "Cancel", "Confirm" }, Sounds());
		NoScriptErrors();
	}

	[Fact]
	public void S6_RoundMusicFollowsPlayAndPopupsSoundAsTheyShow()
	{
		LaunchToMenu();
		MusicPlayer menuMusic = MusicPlayer.current;
		// A paused-round record is stored before Play is pressed.
		PlayerPrefs.SetString("PausedPuzzleGameData", "0000,1210,2120,120,0");
		Host.Click(Find("Menu/Menus/HomeMenu/Play"));
		Host.Run(4f);
		// Briefing Open is the first recorded one-shot here.
		Assert.Equal("Briefing Open", Sounds()[0]);
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
		Host.Run(2f);
		AudioSource music = Find("RoundMusic").GetComponent<AudioSource>();
		// Once the round is up, the menu music player is destroyed and RoundMusic plays Round
		// Normal.
		Assert.True(menuMusic == null);
		Assert.Equal("Round Normal", music.clip.name);
		Assert.True(music.isPlaying);

		DropInto(2);
		DropInto(2);
		// Two drops into column 2 produce a Praise 1 sound.
		Assert.Contains(Sounds(), s => s.StartsWith("Praise 1"));
		// At most 12 more drops are made, and the loop stops once the round has ended, so a round
		// that never ends cannot hang the test.
		for (int i = 0; i < 12 && !RoundEngine.HasEnded(); i++)
		{
			DropInto(BestColumn(RoundEngine.puzzleCanvas));
		}
		// The round must end in a win, with SpeedUp Sound played and the music switched to the
		// game-over track.
		Assert.Equal(GameOverState.Win, RoundEngine.engineGameOver.GetGameOverState());
		Assert.Contains("SpeedUp Sound", Sounds());
		Assert.Equal("Round GameOver", music.clip.name);
		NoScriptErrors();
	}

	[Fact]
	public void S7_GalleryCarouselSnapsToTheCentredCustomerAndTheInfoNamesNoLockedOne()
	{
		LaunchToMenu();
		GameObject gallery = Find("Shop/Gallery");
		ScrollRectSnapTrophy snap = gallery.GetComponent<ScrollRectSnapTrophy>();
		Text info = gallery.GetComponent<TrophyLoader>().trophyInfoPanel.customerName;
		// After three frames the carousel rests at x 0, and clicking the first content opens the
		// info panel with Customer 0.
		Host.Frames(3);
		Assert.Equal(0f, snap.panel.anchoredPosition.x);
		Host.Click(snap.contents[0].gameObject);
		Assert.True(Find("Shop/Gallery/Info").activeSelf);
		Assert.Equal("Customer 0", info.text);

		Vector2 start = gallery.transform.position;
		// An 80 px left drag moves the panel by exactly -80 and makes index 1 the middle, but the
		// info text stays Customer 0. A second later it snaps to -120, so the slot spacing is 120.
		Host.Drag(gallery, null, start + new Vector2(-80f, 0f));
		Assert.Equal(-80f, snap.panel.anchoredPosition.x);
		Assert.Equal(1, snap.GetMiddleContentIndex());
		Assert.Equal("Customer 0", info.text);
		Host.Run(1f);
		// Precision 0 compares after rounding to whole units.
		Assert.Equal(-120f, snap.panel.anchoredPosition.x, 0);

		// A 70 px drag to the right of the same start lets it snap back to 0.
		Host.Drag(gallery, null, start + new Vector2(70f, 0f));
		Host.Run(1f);
		Assert.Equal(0f, snap.panel.anchoredPosition.x, 0);
		NoScriptErrors();
	}

	[Fact]
	public void S7_ShopCarouselsSnapAndTheBunTabShowsTheSetJustBought()
	{
		LaunchToMenu();
		// The 3500 bread currency pays for the set and avatar bought below.
		PlayerInfo.Instance.AddBreadCurrency(3500);
		Host.Frames(3);
		GameObject sets = Find("Shop/BreadSets");
		ScrollRectSnapBreadSetUI setSnap = sets.GetComponent<ScrollRectSnapBreadSetUI>();
		// An 80 px left drag and a second to settle centre set index 1. Buying it leaves
		// BreadSetArray as 2 through 7.
		Host.Drag(sets, null, (Vector2)sets.transform.position + new Vector2(-80f, 0f));
		Host.Run(1f);
		Assert.Equal(1, setSnap.GetCenter());
		Assert.Equal(1, setSnap.GetCenterObject().GetComponent<BreadSetUI>().data.index);
		Host.Click(setSnap.GetCenterObject().transform.Find("BuyButton").gameObject);
		Host.Click(Find("Popups/BuyConfirmationPopup/Yes"));
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, PlayerInfo.Instance.BreadSetArray);

		Assert.False(Find("Shop/BunBuilder").activeSelf);
		// The Tabs button hides the sets, relabels itself BunBuilder and shows bread index 2 in
		// the first slot.
		Host.Click(Find("Shop/Tabs"));
		Host.Frame();
		Assert.False(sets.activeSelf);
		Assert.Equal("BunBuilder", Find("Shop/Tabs/Label").GetComponent<Text>().text);
		Assert.Equal(2, Find("Shop/BunBuilder/Slot 0").GetComponentInChildren<BreadUI>().data.index);

		GameObject avatars = Find("Shop/Avatars");
		// The same drag on the avatars followed by a confirmed buy unlocks avatar 1.
		Host.Drag(avatars, null, (Vector2)avatars.transform.position + new Vector2(-80f, 0f));
		Host.Run(1f);
		Host.Click(Find("Shop/Avatars/Buy"));
		Host.Click(Find("Popups/BuyConfirmationPopup/Yes"));
		Assert.True(PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, 1));

		// Deactivating and reactivating the shop resets the skills list's vertical scroll to 0.
		RectTransform skills = Find("Shop/Skills").GetComponent<ScrollRect>().content;
		skills.anchoredPosition = new Vector2(0f, 300f);
		GameObject shop = Find("Shop");
		shop.SetActive(false);
		shop.SetActive(true);
		Assert.Equal(0f, skills.anchoredPosition.y);
		// Reopened, the avatar carousel gathers its avatars again and stands on the first.
		Host.Frames(3);
		Host.Click(Find("Shop/Avatars/Buy"));
		// Buy on the first avatar, with no confirmation click, leaves PlayerCharacter at 0.
		Assert.Equal(0, PlayerInfo.Instance.PlayerCharacter);
		NoScriptErrors();
	}

	[Fact]
	public void S8_FirstPlayGuideFollowsTheSavedPlayStatus()
	{
		LaunchToMenu();
		// A fresh save shows the play hint, hides the gallery hint and disables the top-bar Shop.
		// The first round raises PlayerPlayStatus to 1.
		Assert.True(Find("Menu/Menus/HomeMenu/PlayHint").activeSelf);
		Assert.False(Find("Menu/TopBar/Bar/Shop").GetComponent<Button>().interactable);
		Assert.False(Find("Menu/Menus/HomeMenu/GalleryHint").activeSelf);
		HomePlay();
		Host.Run(2f);
		Assert.Equal(1, PlayerInfo.PlayerPlayStatus);

		PauseHome();
		// Back home at status 1 the gallery hint shows, and its Ok hides it and raises the status
		// to 2.
		Assert.False(Find("Menu/Menus/HomeMenu/PlayHint").activeSelf);
		Assert.True(Find("Menu/Menus/HomeMenu/GalleryHint").activeSelf);
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryHint/Ok"));
		Assert.False(Find("Menu/Menus/HomeMenu/GalleryHint").activeSelf);
		Assert.Equal(2, PlayerInfo.PlayerPlayStatus);

		// After a restart, status 2 shows neither hint and enables Shop.
		Host.Restart();
		LaunchToMenu();
		Assert.False(Find("Menu/Menus/HomeMenu/PlayHint").activeSelf);
		Assert.False(Find("Menu/Menus/HomeMenu/GalleryHint").activeSelf);
		Assert.True(Find("Menu/TopBar/Bar/Shop").GetComponent<Button>().interactable);
		NoScriptErrors();
	}

	[Fact]
	public void S9_VersionOnTheSettingsAndCreditsPages()
	{
		LaunchToMenu();
		// The settings page and the credits page show different version texts, and each one is
		// checked exactly.
		Assert.Equal("v0.16a", Find("Menu/Settings/SettingsPage/Version").GetComponent<Text>().text);
		Host.Click(Find("Menu/Menus/HomeMenu/CreditsButton"));
		Assert.Equal("VERSION 1.1.2", Find("Menu/Credits/Version").GetComponent<Text>().text);
		NoScriptErrors();
	}
}
