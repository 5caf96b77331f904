// The shell around the rounds: the launch's intro comic, the studio logo, the menus and top bar, the settings panel,
// the back key and quit dialog, the music, the UI sounds, the carousels, the first-play guide and version labels, and in
// the rounds their music, popup sounds, lag check, crowd, Position mirroring and pause menu, as the scenes hold them.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterShell()
	{
		Host.RegisterResource("ComicIntro/SlideshowSystem", Host.Prefab(BuildComic));
	}

	// The first launch's comic: a chapter of pages, each revealing its panels one at a time.
	static GameObject BuildComic()
	{
		GameObject system = new GameObject("SlideshowSystem", typeof(RectTransform));
		system.AddComponent<Canvas>();
		Chapter chapter = Child(system, "Chapter").AddComponent<Chapter>();
		system.AddComponent<ComicSystem>().currentChapter = chapter;
		chapter.timer = Child(chapter.gameObject, "Timer");
		chapter.timer.SetActive(false);
		string[][] pages = { new[] { "Bakery", "Oven" }, new[] { "Rush" }, new[] { "Tower" } };
		for (int i = 0; i < pages.Length; i++)
		{
			Page page = Child(chapter.gameObject, "Page" + (i + 1)).AddComponent<Page>();
			page.subPanels = Array.ConvertAll(pages[i], panel => Child(page.gameObject, panel));
			page.gameObject.SetActive(i == 0);
		}
		return system;
	}

	// Scene 0 plays the comic on a first launch and goes on to "Intro"; later launches go to "Intro" at once.
	static partial void LaunchShell(GameObject root)
	{
		UIAudio();
		new GameObject("ComicToIntro").AddComponent<ComicToIntro>();
	}

	// Each scene's UI sound library: the newest one enabled is the one the game plays through.
	static void UIAudio()
	{
		GameObject library = new GameObject("UIAudioLibrary");
		library.AddComponent<AudioSource>();
		UIAudioLibrary sounds = library.AddComponent<UIAudioLibrary>();
		sounds.audioConfirm = new AudioClip("Confirm");
		sounds.audioCancel = new AudioClip("Cancel");
		sounds.audioTransition = new AudioClip("Whoosh In");
		sounds.audioTransitionEnd = new AudioClip("Whoosh Out");
		sounds.audioTalkBeep = new AudioClip("Beep");
		sounds.audioTalkBeepEnd = new AudioClip("Beep End");
		sounds.audioNotAllowed = new AudioClip("Buzz");
	}

	static partial void SystemsShell(GameObject root)
	{
		GameObject systems = root.transform.Find("Systems").gameObject;
		systems.AddComponent<FrameRateChanger>();
		Child(root, "BackKey").AddComponent<BackKeyTracker>();
	}

	static partial void IntroShell(GameObject menu)
	{
		UIAudio();
		GameObject splash = new GameObject("Splash");
		GameObject logo = Child(splash, "Logo");
		logo.AddComponent<CanvasGroup>();
		logo.AddComponent<Image>();
		splash.AddComponent<ValdeVelSplashScreenLogo>().logo = logo;

		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		MusicPlayer player = music.AddComponent<MusicPlayer>();
		player.musicConditions = new[] { new MusicCondition { name = "Normal", audio = new AudioClip("Menu Theme") } };
		player.dontDestroy = true;
		SetAlertMusicOnEnable onEnable = music.AddComponent<SetAlertMusicOnEnable>();
		onEnable.alertCondition = "Normal";
		onEnable.musicPlayer = player;

		GameObject topBar = Child(menu, "TopBar");
		topBar.AddComponent<CanvasGroup>();
		TopBarScript bar = topBar.AddComponent<TopBarScript>();
		bar.defaultState = true;
		bar.topBarUI = Child(topBar, "Bar");

		CallStateManager callState = Child(menu, "CallState").AddComponent<CallStateManager>();
		callState.quitDialog = Child(menu, "QuitDialog");
		On<BackKeyFunction>(callState.quitDialog, "No", null).GetComponent<Button>().onClick.AddListener(() => callState.quitDialog.SetActive(false));
		On<Button>(callState.quitDialog, "Yes", null).onClick.AddListener(callState.Quit);
		callState.creditsPopup = Child(menu, "Credits");
		On<BackKeyFunction>(callState.creditsPopup, "Close", null).GetComponent<Button>().onClick.AddListener(() => callState.creditsPopup.SetActive(false));

		MenuManager menus = Child(menu, "Menus").AddComponent<MenuManager>();
		menus.canvasGroup = menus.gameObject.AddComponent<CanvasGroup>();
		menus.animator = menus.gameObject.AddComponent<Animator>();
		menus.openDefault = true;
		MenuPanel home = Panel(menus, "HomeMenu", true);
		MenuPanel gallery = Panel(menus, "GalleryMenu", false);
		menus.childMenus = new[] { home.GetComponent<MenuManager>(), gallery.GetComponent<MenuManager>() };
		// Play walks the map to the latest mission and opens its briefing, whose Play starts the round.
		Host.Persist(Child(home.gameObject, "Play").AddComponent<Button>().onClick, UnityEngine.Object.FindObjectOfType<MissionMapUI>(), "AnimateBalloonPlayLatest", true);
		UpgradeButtonSetter toGallery = On<UpgradeButtonSetter>(home.gameObject, "GalleryButton", "Click");
		toGallery.menuPanel = home;
		toGallery.menuNumber = 1;
		toGallery.gameObject.AddComponent<ButtonTogglePlaySounds>();
		On<OpenSettings>(home.gameObject, "SettingsButton", "Open").gameObject.AddComponent<ButtonTogglePlaySounds>();
		On<OpenSettings>(home.gameObject, "CreditsButton", "OpenCredits");
		On<BackKeyFunction>(home.gameObject, "Back", "ShowQuitDialog");
		UpgradeButtonSetter toHome = On<UpgradeButtonSetter>(gallery.gameObject, "HomeButton", "Click");
		toHome.menuPanel = gallery;
		toHome.gameObject.AddComponent<BackKeyFunction>();

		SettingsUI settings = Child(menu, "Settings").AddComponent<SettingsUI>();
		settings.animator = settings.gameObject.AddComponent<Animator>();
		GameObject page = Child(settings.gameObject, "SettingsPage");
		settings.pages = new[] { page };
		foreach (BoolSettings which in Enum.GetValues(typeof(BoolSettings)))
		{
			Setting(page, which);
		}
		On<OpenSettings>(page, "Close", "Close").gameObject.AddComponent<ButtonTogglePlaySounds>().isButtonCancel = true;

		DisableOnGraphicSettings decor = Child(menu, "Decor").AddComponent<DisableOnGraphicSettings>();
		decor.mediumSettings = new[] { Child(decor.gameObject, "Clouds") };
		decor.highSettings = new[] { Child(decor.gameObject, "Sparkles") };

		MenuExtras(menu, home, gallery, topBar, page, callState.creditsPopup, decor.gameObject);
		callState.quitDialog.SetActive(false);
		callState.creditsPopup.SetActive(false);
		Carousel(UnityEngine.Object.FindObjectOfType<TrophyLoader>());
		ShopCarousels(GameObject.Find("Shop"));
	}

	// The menu's top-bar buttons, status icon, version labels, animated decor, briefing sound and first-play guide.
	static void MenuExtras(GameObject menu, MenuPanel home, MenuPanel gallery, GameObject topBar, GameObject settingsPage, GameObject credits, GameObject decor)
	{
		GameObject bar = topBar.GetComponent<TopBarScript>().topBarUI;
		UpgradeButtonSetter shop = On<UpgradeButtonSetter>(bar, "Shop", "Click");
		shop.menuPanel = home;
		home.gameObject.AddComponent<UpgradeButtonChanger>().upgradeButton = shop;
		home.GetComponent<UpgradeButtonChanger>().menuNumber = 1;
		gallery.gameObject.AddComponent<UpgradeButtonChanger>().upgradeButton = shop;
		// The settings popup hides the top bar while it is open.
		GameObject settingsButton = home.transform.Find("SettingsButton").gameObject;
		Host.Persist(settingsButton.GetComponent<Button>().onClick, settingsButton.AddComponent<TopBarController>(), "TopBar");
		settingsButton.GetComponent<TopBarController>().enable = false;
		GameObject close = settingsPage.transform.Find("Close").gameObject;
		Host.Persist(close.GetComponent<Button>().onClick, close.AddComponent<TopBarController>(), "TopBar");

		SettingsOverheadStatus status = Child(bar, "GraphicsStatus").AddComponent<SettingsOverheadStatus>();
		status.thisImage = status.gameObject.AddComponent<Image>();
		status.settings = BoolSettings.Visuals;
		status.intImages = new[] { new Sprite(), new Sprite(), new Sprite() };
		Child(decor, "Windmill").AddComponent<Animator>().gameObject.AddComponent<DisableAnimationOnChangeSettings>();

		VersionText version = Child(settingsPage, "Version").AddComponent<VersionText>();
		version.textUI = version.gameObject.AddComponent<Text>();
		Child(credits, "Version").AddComponent<VersionTextOnly>().versionText = credits.transform.Find("Version").gameObject.AddComponent<Text>();

		MissionSetUI briefing = UnityEngine.Object.FindObjectOfType<MissionSetUI>();
		briefing.playSound = briefing.missionWindow.AddComponent<PlaySound>();
		briefing.playSound.audioClip = new AudioClip("Briefing Open");

		// First play (status 0): a hint at Play, the shop locked. After the first round (status 1): a hint at the
		// gallery whose OK ends the guide (status 2).
		FirstPlayCheck playHint = Child(home.gameObject, "PlayHint").AddComponent<FirstPlayCheck>();
		CheckPlayerStatus first = Child(menu, "FirstPlayGuide").AddComponent<CheckPlayerStatus>();
		first.status = 0;
		first.enable = new[] { playHint.gameObject };
		first.disableInteractable = new[] { shop.GetComponent<Button>() };
		GameObject galleryHint = Child(home.gameObject, "GalleryHint");
		galleryHint.SetActive(false);
		ChangePlayerStatus done = On<ChangePlayerStatus>(galleryHint, "Ok", null);
		Host.Persist(done.GetComponent<Button>().onClick, done, "ChangeStatus", 2);
		done.GetComponent<Button>().onClick.AddListener(() => galleryHint.SetActive(false));
		CheckPlayerStatus firstMenu = Child(menu, "FirstMenuGuide").AddComponent<CheckPlayerStatus>();
		firstMenu.status = 1;
		firstMenu.enable = new[] { galleryHint };
	}

	// The shop's bread sets and avatars scroll as carousels; a tab switches the bread sets for the bun builder.
	static void ShopCarousels(GameObject shop)
	{
		BreadSetLoader sets = shop.GetComponentInChildren<BreadSetLoader>();
		sets.container.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
		ScrollRectSnapBreadSetUI setSnap = sets.gameObject.AddComponent<ScrollRectSnapBreadSetUI>();
		setSnap.loader = sets;
		// The loader's readiness flag, which its code never sets: left ticked in the inspector.
		sets.initialized = true;
		setSnap.panel = sets.container;
		setSnap.contentHolder = sets.container;
		setSnap.center = Child(sets.gameObject, "Center").AddComponent<RectTransform>();
		sets.gameObject.AddComponent<ScrollRect>().content = sets.container;
		DragTrigger(sets.gameObject, setSnap);

		AvatarLoader avatars = shop.GetComponentInChildren<AvatarLoader>();
		avatars.avatarHolder.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
		ScrollRectSnap avatarSnap = avatars.gameObject.AddComponent<ScrollRectSnap>();
		avatarSnap.panel = avatars.avatarHolder;
		avatarSnap.contentHolder = avatars.avatarHolder;
		avatarSnap.center = Child(avatars.gameObject, "Center").AddComponent<RectTransform>();
		avatars.gameObject.AddComponent<ScrollRect>().content = avatars.avatarHolder;
		DragTrigger(avatars.gameObject, avatarSnap);
		On<AvatarBuyScript>(avatars.gameObject, "Buy", "OnPress").scrollRectSnap = avatarSnap;

		SkillLoader skills = shop.GetComponentInChildren<SkillLoader>();
		skills.gameObject.AddComponent<ScrollRect>().content = skills.skillHolder;
		skills.gameObject.AddComponent<ScrollRectReset>();

		GameObject builder = shop.GetComponentInChildren<BreadLoader>().gameObject;
		ScrollContentChange tabs = On<ScrollContentChange>(shop, "Tabs", "ChangeContent");
		tabs.scrollRect = tabs.gameObject.AddComponent<ScrollRect>();
		tabs.contents = new[] { sets.gameObject.AddComponent<RectTransform>(), builder.AddComponent<RectTransform>() };
		tabs.toggleText = Child(tabs.gameObject, "Label").AddComponent<Text>();
	}

	// The round's shell: music that follows play, popup sounds and voices, the lag check, the crowd, the Position
	// setting's mirroring and the pause menu.
	static partial void RoundShell(PuzzlerEngine engine)
	{
		PuzzleCanvas canvas = engine.puzzleCanvas;
		ComboPopupSystem popups = engine.comboPopupSystem;
		MusicPlayer music = RoundMusic("Normal", "Alert", "Super", "GameOver", "GameOver Lose");
		PuzzleMusicConditioner conditioner = music.gameObject.AddComponent<PuzzleMusicConditioner>();
		conditioner.canvas = canvas;
		conditioner.musicPlayer = music;
		popups.puzzleMusicConditioner = conditioner;
		for (int i = 0; i < popups.comboPopup.Length; i++)
		{
			popups.comboPopup[i].gameObject.AddComponent<PlayVoice>().audioClipRandomized = new[] { new AudioClip("Praise " + (i + 1)), new AudioClip("Praise " + (i + 1) + "b") };
		}
		foreach (ComboPopups popup in new[] { popups.levelUpPopup, popups.speedUpPopup, popups.superGetPopup, popups.missionCompletePopup })
		{
			popup.gameObject.AddComponent<PlaySound>().audioClip = new AudioClip(popup.name + " Sound");
		}

		PromptOnLagGraphicsSettings fps = Child(engine.hud.gameObject, "Fps").AddComponent<PromptOnLagGraphicsSettings>();
		fps.textUI = fps.gameObject.AddComponent<Text>();
		fps.comboPopupSystem = popups;
		fps.graphicsAlert = Child(engine.hud.gameObject, "GraphicsAlert");
		fps.graphicsAlert.SetActive(false);

		PuzzleScoreCrowd crowd = Child(canvas.gameObject, "Crowd").AddComponent<PuzzleScoreCrowd>();
		crowd.engine = engine;
		crowd.crowdsParent = Child(crowd.gameObject, "Crowds");
		crowd.crowd = new PuzzleCrowdCharacter[3];
		for (int i = 0; i < crowd.crowd.Length; i++)
		{
			GameObject member = Child(crowd.crowdsParent, "Member " + i);
			Child(member, "Sprite").AddComponent<SpriteRenderer>().gameObject.AddComponent<SpriteRandomizer>();
			crowd.crowd[i] = member.AddComponent<PuzzleCrowdCharacter>();
		}
		crowd.happyCrowdEffect = Child(crowd.gameObject, "Happy").AddComponent<ParticleSystem>();
		crowd.sadCrowdEffect = Child(crowd.gameObject, "Sad").AddComponent<ParticleSystem>();
		canvas.puzzleScoreCrowd = crowd;

		// The bakery around the board follows the Position (left/right hand) setting; the board handles its own side.
		GameObject room = new GameObject("Room");
		OrientationChanger orientation = room.AddComponent<OrientationChanger>();
		orientation.engine = engine;
		orientation.flip = new[] { canvas.mainCharacter.gameObject };
		orientation.trays = new[] { Child(room, "Tray") };
		orientation.trays[0].AddComponent<OrientationChangerTray>();
		orientation.swapObject = Child(room, "Sign");
		Child(room, "Bakery").AddComponent<Animator>().gameObject.AddComponent<DisableAnimationOnChangeSettings>();

		PauseMenu(engine);
	}

	// The round's pause menu: the pause button (gone once the round ends) opens it; Resume (Play once ended) closes it;
	// Home goes back to the menu. The drop buttons' canvas hides while the round is paused.
	static void PauseMenu(PuzzlerEngine engine)
	{
		GameObject ui = engine.tapEffect.transform.parent.gameObject;
		ui.AddComponent<DisableCanvasIfPaused>().canvas = ui.GetComponent<Canvas>();
		GameObject pause = new GameObject("Pause");
		pause.AddComponent<Canvas>();
		UIManager menus = pause.AddComponent<UIManager>();
		GameObject menu = Child(pause, "PauseMenu");
		menus.fullscreenMenus = new[] { menu };
		UIManagerImage dim = pause.AddComponent<UIManagerImage>();
		dim.UIManager = menus;
		dim.gameObject = new[] { Child(pause, "Dim") };
		UIanimations animations = menu.AddComponent<UIanimations>();
		animations.animator = menu.AddComponent<Animator>();
		Button open = Child(pause, "PauseButton").AddComponent<Button>();
		open.gameObject.AddComponent<DisableOnGameEnd>();
		Host.Persist(open.onClick, menus, "OpenMenu", 0);
		Host.Persist(open.onClick, animations, "SetAnimationState", true);
		Button resume = Child(menu, "Resume").AddComponent<Button>();
		resume.gameObject.AddComponent<PlayResume>().text = Child(resume.gameObject, "Label").AddComponent<Text>();
		Host.Persist(resume.onClick, animations, "SetAnimationState", false);
		On<GotoScene>(menu, "Home", "GoToScene").sceneName = Intro;
	}

	// A round scene's own music player: a track for each state of play (the menu's music gives way to it).
	static MusicPlayer RoundMusic(params string[] conditions)
	{
		GameObject music = new GameObject("RoundMusic");
		music.AddComponent<AudioSource>();
		MusicPlayer player = music.AddComponent<MusicPlayer>();
		player.musicConditions = Array.ConvertAll(conditions, name => new MusicCondition { name = name, audio = new AudioClip("Round " + name) });
		return player;
	}

	// The versus round's music (both boards decide), the round splash's voice and the pause menu of the lift round.
	static partial void VersusShell(PuzzlerEngine[] engines)
	{
		PauseMenu(engines[0]);
		PuzzleMusicConditionerVS conditioner = RoundMusic("Normal", "Alert", "GameOver").gameObject.AddComponent<PuzzleMusicConditionerVS>();
		conditioner.musicPlayer = conditioner.GetComponent<MusicPlayer>();
		conditioner.canvases = Array.ConvertAll(engines, e => e.puzzleCanvas);
		PuzzlerEngineVSSplash splash = UnityEngine.Object.FindObjectOfType<PuzzlerEngineVSSplash>();
		splash.startSplash.gameObject.AddComponent<PlayVoice>().audioClip = new AudioClip("Round Start Voice");
	}

	// A child with a Button whose click (wired in the inspector) calls method on a component T of its own.
	static T On<T>(GameObject parent, string name, string method) where T : Component
	{
		GameObject go = Child(parent, name);
		Button button = go.AddComponent<Button>();
		T component = go.GetComponent<T>() ?? go.AddComponent<T>();
		if (method != null)
		{
			Host.Persist(button.onClick, component, method);
		}
		return component;
	}

	static MenuPanel Panel(MenuManager menus, string name, bool topBar)
	{
		GameObject go = Child(menus.gameObject, name);
		MenuManager own = go.AddComponent<MenuManager>();
		MenuPanel panel = go.AddComponent<MenuPanel>();
		own.canvasGroup = go.GetComponent<CanvasGroup>();
		own.animator = go.GetComponent<Animator>();
		panel.menuManager = menus;
		panel.topBar = topBar;
		return panel;
	}

	// One row of the settings page: a toggle (the graphics level cycles on a button) and its label and icon.
	static void Setting(GameObject page, BoolSettings which)
	{
		GameObject row = Child(page, which.ToString());
		Selectable control = which == BoolSettings.Visuals ? row.AddComponent<Button>() : (Selectable)row.AddComponent<Toggle>();
		if (control is Toggle designed)
		{
			designed.isOn = true;
		}
		SettingsBool setting = row.AddComponent<SettingsBool>();
		setting.settings = which;
		setting.toggle = control as Toggle;
		ToggleSettings text = row.AddComponent<ToggleSettings>();
		text.toggle = setting.toggle;
		text.toggleText = Child(row, "Label").AddComponent<Text>();
		text.image = Child(row, "Icon").AddComponent<Image>();
		text.prefix = which == BoolSettings.Visuals ? "GRAPHICS" : which.ToString().ToUpperInvariant();
		text.isTrue = "ON";
		text.isFalse = "OFF";
		text.texts = new[] { "LOW", "MEDIUM", "HIGH" };
		text.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		if (setting.toggle != null)
		{
			Host.Persist(setting.toggle.onValueChanged, setting, "ChangeSettings");
			Host.Persist(setting.toggle.onValueChanged, text, "UpdateText");
		}
		else
		{
			Host.Persist(((Button)control).onClick, setting, "ChangeSettings");
			Host.Persist(((Button)control).onClick, text, "UpdateText");
		}
	}

	// The gallery scrolls as a carousel: its customers in a row, the one nearest the centre kept as the middle one.
	static void Carousel(TrophyLoader gallery)
	{
		gallery.trophyHolder.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
		ScrollRectSnapTrophy snap = gallery.gameObject.AddComponent<ScrollRectSnapTrophy>();
		snap.panel = gallery.trophyHolder;
		snap.contentHolder = gallery.trophyHolder;
		snap.center = Child(gallery.gameObject, "Center").AddComponent<RectTransform>();
		snap.trophyInfoPanel = gallery.trophyInfoPanel;
		ScrollRect scroll = gallery.gameObject.AddComponent<ScrollRect>();
		scroll.content = gallery.trophyHolder;
		scroll.vertical = false;
		DragTrigger(gallery.gameObject, snap);
	}

	// A designer's EventTrigger on a carousel: a swipe's begin and end reach its snap.
	public static void DragTrigger(GameObject scroll, MonoBehaviour snap)
	{
		EventTrigger trigger = scroll.AddComponent<EventTrigger>();
		foreach (EventTriggerType id in new[] { EventTriggerType.BeginDrag, EventTriggerType.EndDrag })
		{
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
			Host.Persist(entry.callback, snap, id == EventTriggerType.BeginDrag ? "StartDrag" : "EndDrag");
			trigger.triggers.Add(entry);
		}
	}
}
