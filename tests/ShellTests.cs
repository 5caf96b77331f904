using System.Linq;
using StandIn.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShellTests : GameTest
{
	static void BackKey()
	{
		Host.Key(KeyCode.Escape, true);
		Host.Frame();
		Host.Key(KeyCode.Escape, false);
	}

	static Toggle Setting(string name)
	{
		return Find("Menu/Settings/SettingsPage/" + name).GetComponent<Toggle>();
	}

	static string Label(string setting)
	{
		return Find("Menu/Settings/SettingsPage/" + setting + "/Label").GetComponent<Text>().text;
	}

	static string[] Sounds()
	{
		return UIAudioLibrary.current.GetComponent<AudioSource>().oneShots.Select(s => s.clip.name).ToArray();
	}

	[Fact]
	public void S1_FirstLaunchPlaysTheComicIntoIntroAndKeepsOneRoot()
	{
		Host.LoadScene(Scenes.Launch);
		GameObject warmUp = Find("ShaderWarmUp");
		Chapter chapter = Object.FindObjectOfType<Chapter>();
		Assert.True(warmUp.activeSelf);

		Host.Frame();
		Assert.True(chapter.transform.Find("Page1/Bakery").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page1/Oven").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page2").gameObject.activeSelf);
		Assert.False(warmUp.activeSelf);
		Assert.True(Find("PreInit") == null);
		Assert.Equal("[Persistent Objects]", GameSystem.Instance.name);
		Host.Run(8.2f);
		Assert.True(chapter.transform.Find("Page2/Rush").gameObject.activeSelf);
		Assert.False(chapter.transform.Find("Page1").gameObject.activeSelf);
		Assert.Equal(Scenes.Launch, Host.ActiveScene);

		Host.Run(4.5f);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Assert.True(chapter == null);
		Assert.Equal("True", PlayerPrefs.GetString("PlayedIntroComicAndFinished"));
		Assert.Equal(false, AnalyticsService.Last("cinematic").parameters["skipped"]);
		Assert.False(Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		Assert.Single(Object.FindObjectsOfType<GameSystem>());
		NoScriptErrors();
	}

	[Fact]
	public void S1_LaterLaunchSkipsTheComicAndShowsTheLogoOncePerLaunch()
	{
		PlayerPrefs.SetString("PlayedIntroComicAndFinished", "True");
		Host.Restart();
		Host.LoadScene(Scenes.Launch);
		Assert.Null(Object.FindObjectOfType<ComicSystem>());
		Host.Frame();
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		GameObject logo = Find("Splash").transform.Find("Logo").gameObject;
		Assert.True(logo.activeSelf);
		Host.Run(3.5f);
		Assert.Equal(1f, logo.GetComponent<CanvasGroup>().alpha);
		Host.Run(1f);
		Assert.False(logo.activeSelf);

		Application.LoadLevel(Scenes.Intro);
		Host.Frame();
		Assert.False(Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		GameSystem.Instance.gameObject.AddComponent<ReturnToMenuButton>();
		Host.Click(GameSystem.Instance.gameObject);
		Host.Frames(2);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Assert.Single(Object.FindObjectsOfType<GameSystem>());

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
		Host.Run(9.5f);
		Host.Touches(new Touch { deltaTime = 0.6f, phase = TouchPhase.Stationary });
		Host.Frame();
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
		Host.Run(4f);
		Assert.True(MissionSetUI.Instance.missionWindow.activeSelf);
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
	}

	[Fact]
	public void S2_HomePlayGoesThroughTheTransitionAndThePauseMenusHomeComesBack()
	{
		LaunchToMenu();
		Animator blacker = GameSystem.Instance.GetComponentInChildren<SceneSwitchAnimationAnimator>(true).animator;
		MusicPlayer music = MusicPlayer.current;
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		HomePlay();
		Host.Frame();
		Assert.True(blacker.gameObject.activeSelf);
		Assert.Equal("FullBlackerAnimationEnter", blacker.lastPlayedState);
		Assert.Equal(2, blacker.GetInteger("Type"));
		Assert.Contains("Whoosh In", Sounds());
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		NoScriptErrors();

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
		Assert.Equal(1, blacker.GetInteger("Type"));
		Host.Run(0.6f);
		Assert.Equal(Scenes.Intro, Host.ActiveScene);
		Host.Run(1f);
		Assert.Equal("Menu Theme", MusicPlayer.current.GetComponent<AudioSource>().clip.name);
		NoScriptErrors();
	}

	[Fact]
	public void S2_HomePlayChecksTheLivesAndTheRoundsResultShowsItsCustomer()
	{
		LaunchToMenu();
		LifeSystem.Instance.DeductLife(LifeSystem.Instance.GetCurrentLives());
		HomePlay();
		Assert.True(Find("Popups/LivesPopup").activeSelf);
		Assert.Equal("CUSTOMER 0", MissionSetUI.Instance.customerName.text);

		LifeSystem.Instance.AddLife();
		PlayerPrefs.SetString("PausedPuzzleGameData", "0000,1212121212,2121,2121,500");
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
		Host.Run(2f);
		Assert.Equal(Scenes.Lift, Host.ActiveScene);
		Host.Run(25f);
		Host.Click(Find("UI/RevivePopup/Cancel"));
		for (int i = 0; i < 20 && Host.ActiveScene != Scenes.Intro; i++)
		{
			Host.Run(1f);
		}
		Host.Frame();
		MissionWindow result = MissionWindow.Instance;
		Assert.True(result.missionWindow.activeSelf);
		Assert.Equal("Mission 1", result.missionText.text);
		Assert.Equal("CUSTOMER 0", result.customerText.text);
		NoScriptErrors();
	}

	[Fact]
	public void S3_BackKeyOpensTheQuitDialogAndASecondPressClosesIt()
	{
		LaunchToMenu();
		GameObject quit = Find("Menu/QuitDialog");
		Assert.False(quit.activeSelf);
		BackKey();
		Assert.True(quit.activeSelf);
		BackKey();
		Assert.False(quit.activeSelf);

		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		BackKey();
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(quit.activeSelf);
		BackKey();
		Host.Click(quit.transform.Find("Yes").gameObject);
		Assert.True(Application.quitRequested);
		NoScriptErrors();
	}

	[Fact]
	public void S4_MenuButtonsOpenOneMenuAndCloseTheOthers()
	{
		LaunchToMenu();
		CanvasGroup topBar = Object.FindObjectOfType<TopBarScript>().GetComponent<CanvasGroup>();
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(1f, topBar.alpha);

		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		Assert.False(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.True(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(0f, topBar.alpha);
		Assert.True(Find("Menu/Menus").GetComponent<Animator>().GetBool("Enable"));
		Host.Click(Find("Menu/Menus/GalleryMenu/HomeButton"));
		Assert.True(Find("Menu/Menus/HomeMenu").activeSelf);
		Assert.False(Find("Menu/Menus/GalleryMenu").activeSelf);
		Assert.Equal(1f, topBar.alpha);

		Animator settings = Find("Menu/Settings").GetComponent<Animator>();
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Assert.Equal("Open", settings.lastPlayedState);
		Assert.True(Find("Menu/Settings/SettingsPage").activeSelf);
		Host.Click(Find("Menu/Settings/SettingsPage/Close"));
		Assert.Equal("Close", settings.lastPlayedState);

		Host.Click(Find("Menu/Menus/HomeMenu/CreditsButton"));
		Assert.True(Find("Menu/Credits").activeSelf);
		BackKey();
		Assert.False(Find("Menu/Credits").activeSelf);
		Assert.False(Find("Menu/QuitDialog").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void S5_SettingToggledInThePanelIsKeptAfterARestartAndReadByTheGame()
	{
		LaunchToMenu();
		Assert.True(Setting("Music").isOn);
		Assert.Equal("MUSIC ON ", Label("Music"));
		Assert.Equal("GRAPHICS MEDIUM", Label("Visuals"));
		Assert.False(Find("Menu/Decor/Sparkles").activeSelf);
		Host.Click(Setting("Music").gameObject);
		Host.Click(Find("Menu/Settings/SettingsPage/Visuals"));
		Host.Click(Setting("Battery").gameObject);
		Host.Frame();
		Assert.Equal("MUSIC OFF ", Label("Music"));
		Assert.Equal("GRAPHICS HIGH", Label("Visuals"));
		Assert.True(Find("Menu/Decor/Sparkles").activeSelf);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Contains("SettingsMusic\t0", PrefsFile);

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

	[Theory]
	[InlineData(true, 0)]
	[InlineData(false, 1)]
	public void S5_SustainedLagDropsTheGraphicsUnderTheBatteryLimit(bool battery, int visuals)
	{
		GameSettings.SetBattery(battery);
		MiniGameEngine.isPaused = false;
		PromptOnLagGraphicsSettings prompt = null;
		Host.Build(() =>
		{
			prompt = new GameObject("Fps").AddComponent<PromptOnLagGraphicsSettings>();
			prompt.graphicsAlert = Scenes.Child(prompt.gameObject, "Alert");
			prompt.graphicsAlert.SetActive(false);
		});
		Host.Run(3f);
		Assert.False(prompt.gameObject.activeSelf);
		Assert.Equal(visuals, GameSettings.GetVisuals());
		Assert.Equal(visuals == 0, prompt.graphicsAlert.activeSelf);
	}

	[Fact]
	public void S6_MusicFollowsTheMusicSettingAndClicksTheSoundSetting()
	{
		LaunchToMenu();
		AudioSource music = MusicPlayer.current.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.True(music.loop);
		Assert.Equal("Menu Theme", music.clip.name);
		Host.Click(Setting("Music").gameObject);
		Host.Frame();
		Assert.False(music.isPlaying);
		Host.Click(Setting("Music").gameObject);
		Host.Frame();
		Assert.True(music.isPlaying);

		UIAudioLibrary.current.GetComponent<AudioSource>().oneShots.Clear();
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Host.Click(Find("Menu/Settings/SettingsPage/Close"));
		Assert.Equal(new[] { "Confirm", "Cancel" }, Sounds());
		Host.Click(Setting("Sound").gameObject);
		Host.Click(Find("Menu/Menus/HomeMenu/SettingsButton"));
		Assert.Equal(new[] { "Confirm", "Cancel", "Confirm" }, Sounds());
		NoScriptErrors();
	}

	[Fact]
	public void S7_GalleryCarouselSnapsToTheCentredCustomerAndShowsItsInfo()
	{
		LaunchToMenu();
		ScrollRectSnapTrophy snap = Find("Shop/Gallery").GetComponent<ScrollRectSnapTrophy>();
		Text info = Find("Shop/Gallery").GetComponent<TrophyLoader>().trophyInfoPanel.customerName;
		Assert.Equal("Customer 0", info.text);
		Host.Frames(3);
		Assert.Equal(0f, snap.panel.anchoredPosition.x);

		GameObject gallery = Find("Shop/Gallery");
		Vector2 start = gallery.transform.position;
		Host.Drag(gallery, null, start + new Vector2(-80f, 0f));
		Assert.Equal(-80f, snap.panel.anchoredPosition.x);
		Assert.Equal(1, snap.GetMiddleContentIndex());
		Assert.Equal("Customer 1", info.text);
		Host.Run(1f);
		Assert.Equal(-120f, snap.panel.anchoredPosition.x, 0);

		Host.Drag(gallery, null, start + new Vector2(70f, 0f));
		Host.Run(1f);
		Assert.Equal(0f, snap.panel.anchoredPosition.x, 0);
		Assert.Equal("Customer 0", info.text);
		NoScriptErrors();
	}
}
