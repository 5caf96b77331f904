// The puzzle round: the "Lift" scene (engine, canvas with its three columns and stack, hud, popups, camera, drop
// buttons) and the versus "Lift VS", as far as the round's code reaches.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string Lift = "Lift";
	public const string LiftVersus = "Lift VS";
	public const string Tutorial = "Tutorial";
	public const int ColumnHeight = 10;

	static partial void RegisterRound()
	{
		Host.RegisterScene(Lift, BuildRound);
		Host.RegisterScene(LiftVersus, BuildVersus);
		Host.RegisterScene(Tutorial, BuildTutorial);
		for (int i = 0; i < 3; i++)
		{
			int step = i;
			Host.RegisterResource("MissionSets/Tutorial/" + step, Host.Prefab(() =>
			{
				MissionSet set = new GameObject("Tutorial " + step).AddComponent<MissionSet>();
				set.isTutorial = true;
				set.limit = 480;
				set.starRequirement = new[] { 480, 240, 120 };
				set.mission = new[] { new Mission { missionType = MissionType.Sell, breadnumber = step, goal = 3 } };
				return set.gameObject;
			}));
		}
		// The round draws the catalogue's buns: each gets its sprite and a mesh to tint.
		for (int i = 0; i < 8; i++)
		{
			Bread bun = ((GameObject)Resources.Load("Breads/bun " + i)).GetComponent<Bread>();
			Host.Prefab(() =>
			{
				bun.image = new Sprite();
				return bun.gameObject.AddComponent<MeshRenderer>().gameObject;
			});
		}
	}

	static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		GameObject child = Child(parent, name);
		child.SetActive(active);
		return child.AddComponent<T>();
	}

	static GameObject Root(GameObject player, string name)
	{
		return player == null ? new GameObject(name) : Child(player, name);
	}

	static void BuildRound()
	{
		MissionRound(BuildRound(PuzzleGameType.EndlessLift));
	}

	// The tutorial round (PuzzleChangeGameType loads "Tutorial"): the same scene, its engine forced to the tutorial
	// type; its mission system holds the first tutorial order as its inspector reference for the board's set-up. Once
	// the board is set, its opening clip loads that order as the game does (NextTutorialMission from tutorial -1:
	// "Tutorial/0") and the engine's turns the tutorial on.
	static void BuildTutorial()
	{
		PuzzlerEngine engine = BuildRound(PuzzleGameType.Tutorial);
		engine.mapMissionSystem.missionSet = ((GameObject)Resources.Load("MissionSets/Tutorial/0")).GetComponent<MissionSet>();
		engine.currentTutorialId = -1;
		ClipEvent(engine.puzzleCanvas.gameObject, "", "NextTutorialMission");
		ClipEvent(engine.gameObject, "", "TurnTutorial");
	}

	static PuzzlerEngine BuildRound(PuzzleGameType gameType)
	{
		UIAudio();
		PuzzleTileValue[] templates = Templates();
		PuzzlerEngine engine = BuildPlayer(null, gameType, templates);
		PuzzleCanvas canvas = engine.puzzleCanvas;
		EngineGameOverPuzzleBonusRollingPin gameOver = engine.gameObject.AddComponent<EngineGameOverPuzzleBonusRollingPin>();
		gameOver.miniGameEngine = engine;
		gameOver.puzzlerEngine = engine;
		gameOver.pushMover = canvas.pushMover;
		gameOver.changeDestroyer = canvas.GetComponentInChildren<PuzzleTileDestroyerSuper>();
		engine.engineGameOver = gameOver;
		engine.tutorialObject = TutorialPopup();

		MissionSystem missions = new GameObject("MissionSystem").AddComponent<MissionSystem>();
		missions.engine = engine;
		missions.InGameHud = engine.hud.gameObject;
		engine.mapMissionSystem = missions;
		canvas.missionSystem = missions;
		PuzzleStackFullLoseCounter clock = Add<PuzzleStackFullLoseCounter>(canvas.gameObject, "MissionClock");
		clock.engine = engine;
		clock.clockTime = true;
		clock.text = clock.gameObject.AddComponent<Text>();
		canvas.missionTimeLimitCounters = new[] { clock };

		BuildRoundButtons(engine, engine.tapEffect.transform.parent.gameObject);
		BuildCamera(engine);
		BuildPreload(canvas, null, templates).missionSystem = missions;
		Upgrades(canvas.gameObject).upgrades = RoundUpgrades(canvas);
		new GameObject("EndlessTimer").AddComponent<EndlessTimer>();
		RoundRewards(engine);
		RoundShell(engine);
		LiftRound(engine);
		return engine;
	}

	// The versus round (P13): two players' boards, the second one the CPU's when the select screen chose it (the
	// static PuzzlerEngine.VSComputer); round splashes, the winner screens and the next round's countdown.
	static void BuildVersus()
	{
		UIAudio();
		PuzzleTileValue[] templates = Templates();
		PuzzlerEngine[] engines = new PuzzlerEngine[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject player = new GameObject("Player " + (i + 1));
			player.transform.localPosition = new Vector3(i * 20, 0, 0);
			engines[i] = BuildPlayer(player, PuzzleGameType.VS, templates);
		}
		GameObject versus = new GameObject("Versus");
		PuzzlerEngineVSList list = versus.AddComponent<PuzzlerEngineVSList>();
		list.engines = engines;
		list.rounds = new[] { Add<PuzzlerEngineVSRounds>(versus, "Rounds 1"), Add<PuzzlerEngineVSRounds>(versus, "Rounds 2") };
		PuzzlerEngineVSSplash splash = Wire(Add<PuzzlerEngineVSSplash>(versus, "Splash"));
		splash.puzzlerEngineVSList = list;
		splash.roundVoice = new AudioClip[3];
		splash.startSplash.gameObject.SetActive(false);
		splash.startSplash.gameObject.AddComponent<DisableOnTime>();
		splash.endSplashNoScript.gameObject.SetActive(false);
		EngineGameOverVS gameOver = Wire(versus.AddComponent<EngineGameOverVS>());
		gameOver.puzzlerEngineVSList = list;
		list.splash = splash;
		list.endscreenVSwin = WinScreen(splash.endSplash.gameObject, gameOver, false);
		WinScreen(splash.endLastSplash.gameObject, gameOver, true);
		FixedCameraSystem camera = BuildCamera(engines[0], "player 1 win", "player 2 win");
		foreach (PuzzlerEngine engine in engines)
		{
			engine.puzzlerEngineList = list;
			engine.engineGameOver = gameOver;
			engine.cameraSystem = camera;
			engine.puzzleCanvas.pushMover.puzzlerEngineVSSplash = splash;
		}
		PuzzlerComputerPlayer cpu = engines[1].gameObject.AddComponent<PuzzlerComputerPlayer>();
		cpu.engine = engines[1];
		cpu.puzzlerEngineVSSplash = splash;
		cpu.engineGameOverVS = gameOver;
		engines[1].computerPlayer = cpu;
		engines[1].isComputer = true;
		VersusBoards(engines);
		BuildPreload(engines[0].puzzleCanvas, engines[1].puzzleCanvas, templates);
		VersusShell(engines);
	}

	// A winner screen: both players' portraits and texts, and the countdown to the next round.
	static EndscreenVSWin WinScreen(GameObject splash, EngineGameOverVS gameOver, bool last)
	{
		splash.SetActive(false);
		EndscreenVSWin screen = splash.AddComponent<EndscreenVSWin>();
		screen.endscreenLast = last;
		screen.playerImage = new[] { Add<Image>(splash, "Status 1"), Add<Image>(splash, "Status 2") };
		screen.playerImagePortrait = new[] { Add<Image>(splash, "Portrait 1"), Add<Image>(splash, "Portrait 2") };
		screen.playerText = new[] { Add<Text>(splash, "Text 1"), Add<Text>(splash, "Text 2") };
		screen.winStatusImages = new[] { new Sprite(), new Sprite() };
		screen.sunRaySplash = new[] { Child(splash, "Sun 1"), Child(splash, "Sun 2") };
		screen.loserSplash = new[] { Child(splash, "Loser 1"), Child(splash, "Loser 2") };
		EngineGameOverVSButton next = Wire(Add<EngineGameOverVSButton>(splash, "Next"));
		next.engineGameOverVS = gameOver;
		next.endscreenVSwin = screen;
		next.autoStart = true;
		next.timerText = new[] { next.gameObject.AddComponent<Text>() };
		next.videoAdCurtain.localScale = new Vector3(0, 1, 1);
		return screen;
	}

	// The six bread templates, parked off the board; Preload puts the player's buns in them. Both players share them.
	static PuzzleTileValue[] Templates()
	{
		GameObject templates = new GameObject("Templates");
		templates.transform.localPosition = new Vector3(100, 0, 0);
		PuzzleTileValue[] values = new PuzzleTileValue[6];
		for (int i = 0; i < 6; i++)
		{
			PuzzleTileValue value = Add<PuzzleTileValue>(templates, "Template " + i);
			value.tileId = i;
			value.shadowObject = Child(value.gameObject, "Shadow");
			value.jellyRenderer = Add<MeshRenderer>(value.gameObject, "Jelly", false);
			value.chocolateRenderer = Add<MeshRenderer>(value.gameObject, "Chocolate", false);
			value.pushCounter = Add<PuzzlePushCounter>(value.gameObject, "PushCounter", false);
			value.pushCounter.puzzleTileValue = value;
			value.pushCounter.clock = Child(value.pushCounter.gameObject, "Clock").transform;
			values[i] = value;
		}
		return values;
	}

	// Preload (it puts the player's buns in the templates when the scene wakes) and the particle library.
	static Preload BuildPreload(PuzzleCanvas canvas, PuzzleCanvas canvas2, PuzzleTileValue[] templates)
	{
		Preload preload = new GameObject("Preload").AddComponent<Preload>();
		preload.canvas = canvas;
		preload.canvas2 = canvas2;
		preload.missionBalloon = Balloons(preload.gameObject);
		preload.puzzleTileValue = Array.ConvertAll(templates, v => v.gameObject);
		preload.buns = new GameObject[6];
		ParticleLibrary particles = new GameObject("Particles").AddComponent<ParticleLibrary>();
		particles.textPopup = Add<TextMesh>(Child(particles.gameObject, "Popups"), "Popup");
		return preload;
	}

	// One player's side: engine, hud, board, popups and drop buttons (a root each in the versus scene).
	static PuzzlerEngine BuildPlayer(GameObject player, PuzzleGameType gameType, PuzzleTileValue[] templates)
	{
		PuzzlerEngine engine = Root(player, "Engine").AddComponent<PuzzlerEngine>();
		engine.gameTypeForce = gameType;
		engine.maxLife = 1;
		engine.skipIntro = true;
		EngineDifficultySystem difficulty = engine.gameObject.AddComponent<EngineDifficultySystem>();
		difficulty.engine = engine;

		IngameHud hud = Root(player, "Hud").AddComponent<IngameHud>();
		hud.engine = engine;
		hud.scoreText = Add<ScoreText>(hud.gameObject, "Score");
		hud.scoreText.text = hud.scoreText.gameObject.AddComponent<Text>();
		hud.highscoreText = Add<HighscoreText>(hud.gameObject, "Best");
		hud.highscoreText.text = hud.highscoreText.gameObject.AddComponent<Text>();
		hud.speedText = Add<Text>(hud.gameObject, "Speed");
		hud.levelText = Add<Text>(hud.gameObject, "Level");
		engine.hud = hud;

		PuzzleCanvas canvas = BuildCanvas(engine, Root(player, "PuzzleCanvas"), templates);
		canvas.engineDifficultySystem = difficulty;
		engine.comboPopupSystem = BuildPopups(engine, Root(player, "Popups"));
		BuildDropButtons(engine, canvas, Root(player, "UI"));
		return engine;
	}

	// Shown under the hud after a loss with no score (P14); its button closes it and restarts the board.
	static GameObject TutorialPopup()
	{
		return Host.Prefab(() =>
		{
			GameObject popup = new GameObject("TutorialPopup", typeof(RectTransform));
			TutorialScript tutorial = popup.AddComponent<TutorialScript>();
			tutorial.window = Child(popup, "Window");
			tutorial.window.AddComponent<Animator>();
			Host.Persist(Child(tutorial.window, "Close").AddComponent<Button>().onClick, tutorial, "Close");
			return popup;
		});
	}

	// The menu's ways into the other modes (P13, P14), each through PuzzleChangeGameType's lives check: the versus
	// button, and the tutorial prompt (shown until the tutorial is taken; then the mission map instead). The result
	// window's replay area (P12): replay with a life, or with no lives a free replay after a rewarded video.
	static void IntroModes(GameObject menu)
	{
		// The briefing holds the first mission's set until a mission is tapped: the mode buttons' lives check reads it.
		MissionSetUI briefing = menu.GetComponentInChildren<MissionSetUI>(true);
		briefing.missionSet = Resources.Load<MissionSet>("MissionSets/0");
		GameObject modes = Child(menu, "Modes");
		On<PuzzleChangeGameType>(modes, "Versus", "ChangeGame").gameType = PuzzleGameType.VS;
		TutorialModeCheck prompt = Child(modes, "TutorialPrompt").AddComponent<TutorialModeCheck>();
		prompt.missionScreen = menu.transform.Find("Missions/Map").gameObject;
		PuzzleChangeGameType tutorial = On<PuzzleChangeGameType>(prompt.gameObject, "Tutorial", "ChangeGame");
		tutorial.gameType = PuzzleGameType.Tutorial;
		Host.Persist(tutorial.GetComponent<Button>().onClick, prompt, "FinishTutorial");

		GameObject window = menu.transform.Find("Missions/Result/Window").gameObject;
		RewardedVideo video = Child(window, "Replay").AddComponent<RewardedVideo>();
		video.puzzleChangeGameType = video.gameObject.AddComponent<PuzzleChangeGameType>();
		video.puzzleChangeGameType.gameType = PuzzleGameType.EndlessLift;
		video.bannerAdController = video.gameObject.AddComponent<DisplayBannerAd>();
		video.bannerAdController.doNotDisplayAutomatically = true;
		video.noRewardReplayButton = Child(video.gameObject, "ReplayButton");
		Host.Persist(video.noRewardReplayButton.AddComponent<Button>().onClick, video.puzzleChangeGameType, "ReplayGame");
		video.rewardReplayButton = Child(video.gameObject, "FreeReplayButton");
		Host.Persist(video.rewardReplayButton.AddComponent<Button>().onClick, video, "FreeReplay");
		video.videoAdCurtain = Add<RectTransform>(video.gameObject, "VideoAdCurtain");
		video.videoAdCurtain.localScale = new Vector3(1, 0, 1);
	}

	// The super move a board fires when its super bread is matched (P7): the rolling pin in the lift rounds, the
	// ground pound on the timed board ("Main"); a versus board's match sends an attack instead, so it holds none.
	static PuzzleSpecialMove SpecialMove(PuzzlerEngine engine, GameObject special, PuzzleTileDestroyerSuper superDestroyer)
	{
		if (engine.gameTypeForce == PuzzleGameType.VS)
		{
			return null;
		}
		PuzzleSpecialMove move = engine.gameTypeForce == PuzzleGameType.Timed
			? (PuzzleSpecialMove)Add<PuzzleSpecialMoveGroundPound>(special, "GroundPound") : Add<PuzzleSpecialMoveRollingPin>(special, "RollingPin");
		move.engine = engine;
		move.changeDestroyer = superDestroyer;
		move.superStart = SuperAnimation(engine, move.gameObject, "SuperStart");
		move.superAttack = SuperAnimation(engine, move.gameObject, "SuperAttack");
		return move;
	}

	// The next-bread skill's previews on the stack (P9): shown up to the level bought, covered above it.
	static void NextBreadPreviews(PuzzleCanvas canvas)
	{
		DisableEnableUpgrade previews = Add<DisableEnableUpgrade>(canvas.puzzleStack.gameObject, "NextBread");
		previews.objectEnabled = new GameObject[3];
		previews.objectDisabled = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			previews.objectEnabled[i] = Child(previews.gameObject, "Preview " + i);
			previews.objectDisabled[i] = Child(previews.gameObject, "Cover " + i);
		}
		canvas.nextBreadUpgrade = previews;
	}

	// What the lift round (and the tutorial built from it) holds beyond the shared board: the rolling pin with its drop
	// arrows, the super bread bar, the bought next-bread previews, the hold count and its upsell, the stats board's
	// button, the mode label, the space between the drop buttons, the big next-bread preview and the last-bread label.
	static void LiftRound(PuzzlerEngine engine)
	{
		PuzzleCanvas canvas = engine.puzzleCanvas;
		GameObject ui = engine.tapEffect.transform.parent.gameObject;
		RollingPinArrowSystem pin = Add<RollingPinArrowSystem>(canvas.gameObject, "RollingPinArrows");
		pin.engine = engine;
		pin.lift = canvas.pushMover;
		pin.rollingPinParent = Child(Child(pin.gameObject, "Pin"), "Spin").transform;
		pin.rollingPinMesh = Add<MeshRenderer>(pin.rollingPinParent.gameObject, "Mesh").gameObject;
		pin.arrowParent = Child(pin.gameObject, "Arrows");
		pin.arrows = new GameObject[3];
		for (int c = 0; c < 3; c++)
		{
			pin.arrows[c] = Child(pin.arrowParent, "Arrow " + c);
		}

		canvas.puzzleAttackProgressBar = Add<PuzzleAttackProgressBar>(engine.hud.gameObject, "SuperBar");
		canvas.puzzleAttackProgressBar.slider = canvas.puzzleAttackProgressBar.gameObject.AddComponent<Slider>();
		canvas.puzzleAttackProgressBar.slider.maxValue = 10;

		NextBreadPreviews(canvas);

		// At 0 holds the hold button opens the in-round upgrades popup, which shows the caption; the upsell button
		// opens the settings panel's in-round upgrades page.
		canvas.puzzleTileHolder.holdLeftText = Add<Text>(ui.transform.Find("Hold").gameObject, "Count");
		SettingsUI settings = Add<SettingsUI>(ui, "Settings");
		settings.animator = settings.gameObject.AddComponent<Animator>();
		settings.pages = new[] { Child(settings.gameObject, "SettingsPage"), Child(settings.gameObject, "CharacterPage"), Child(settings.gameObject, "UpgradesPage") };
		Array.ForEach(settings.pages, page => page.SetActive(false));
		OpenSettings upsell = On<OpenSettings>(ui, "Upsell", "OpenIngameUpgrade");
		upsell.upsellText = PopupSystem.Instance.transform.Find("InGameUpgrades/Caption").GetComponent<Text>();
		canvas.puzzleTileHolder.openSettings = upsell;
		// Tapping the baker opens the in-round character popup, which shows its own caption.
		On<OpenSettings>(ui, "Character", "OpenIngamePopupCharacterSelect").upsellText = PopupSystem.Instance.transform.Find("InGameCharacter/Caption").GetComponent<Text>();

		// The stats board: pressing its button opens it and slides it in, releasing slides it out (P15).
		StatBoard stats = ui.transform.Find("Stats").GetComponent<StatBoard>();
		stats.moves = Add<Text>(stats.gameObject, "Moves");
		stats.gameObject.AddComponent<Animator>();
		StatsPanel panel = stats.gameObject.AddComponent<StatsPanel>();
		TimeUpdate time = Add<TimeUpdate>(stats.gameObject, "TimeLabel");
		time.text = time.gameObject.AddComponent<Text>();
		time.toCopyFrom = stats.time;
		EventTrigger press = Add<EventTrigger>(ui, "StatsButton");
		EventTrigger.Entry down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
		down.callback.AddListener(data => { stats.gameObject.SetActive(true); panel.Animate(true); });
		EventTrigger.Entry up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
		up.callback.AddListener(data => panel.Animate(false));
		press.triggers.Add(down);
		press.triggers.Add(up);

		TextGameType mode = Add<TextGameType>(engine.hud.gameObject, "Mode");
		mode.text = mode.gameObject.AddComponent<Text>();
		Add<DropBreadWhiteSpaceButton>(ui, "WhiteSpace").engine = engine;
		PuzzleBigGhosting big = canvas.bigGhostObject.gameObject.AddComponent<PuzzleBigGhosting>();
		big.engine = engine;
		big.ghosting = canvas.bigGhostObject;
		big.bunAnimator = Add<Animator>(big.gameObject, "Bun");
		canvas.upcomingGhostCursor = big;
		ChangeTextIfLastBread last = Add<ChangeTextIfLastBread>(engine.comboPopupSystem.levelUpPopup.gameObject, "FinalBread");
		last.engine = engine;
		last.text = last.gameObject.AddComponent<Text>();
	}

	static PuzzleCanvas BuildCanvas(PuzzlerEngine engine, GameObject board, PuzzleTileValue[] templates)
	{
		PuzzleCanvas canvas = board.AddComponent<PuzzleCanvas>();
		board.AddComponent<AudioSource>();
		engine.puzzleCanvas = canvas;
		canvas.engine = engine;
		canvas.puzzleTileValue = templates;
		canvas.allowStacksFall = true;
		canvas.correctSoundVariations = new[] { new AudioClip() };
		canvas.alertVignette = Child(board, "AlertVignette");
		canvas.alertVignette.SetActive(false);
		canvas.puzzleChecker = Add<PuzzleWhatBreadChecker>(board, "Checker");
		canvas.puzzleChecker.canvas = canvas;
		canvas.puzzleRandomizer = Add<PuzzleRandomizer>(board, "Randomizer");
		canvas.puzzleRandomizer.canvas = canvas;
		canvas.puzzleSaveSystem = Add<PuzzleSaveSystem>(board, "SaveSystem");
		canvas.puzzleSaveSystem.canvas = canvas;
		canvas.puzzlePieceDestroyer = Add<PuzzleTileDestroyer>(board, "Destroyer");
		PuzzleTileDestroyerSuper superDestroyer = Add<PuzzleTileDestroyerSuper>(board, "DestroyerSuper");
		superDestroyer.engine = engine;
		canvas.specialAttackRandomizer = Wire(Add<SpecialAttackRandomizer>(board, "SpecialAttack"));

		// Columns: slots bottom-up, the three lowest hidden under the table; the stack of upcoming breads.
		canvas.puzzleColumn = new PuzzleColumn[3];
		for (int c = 0; c < 3; c++)
		{
			canvas.puzzleColumn[c] = Column(engine, board, "Column " + c, ColumnHeight, false);
			canvas.puzzleColumn[c].columnId = c;
			canvas.puzzleColumn[c].transform.localPosition = new Vector3((c - 1) * 1.5f, 0, 0);
		}
		canvas.puzzleStack = Column(engine, board, "Stack", 4, true);
		canvas.puzzleStack.transform.localPosition = new Vector3(4, 0, 0);

		PuzzleTileSpecialSystem special = Add<PuzzleTileSpecialSystem>(board, "Special");
		special.engine = engine;
		special.puzzleTileSpecial = Add<PuzzleTileSpecial>(special.gameObject, "Balloon");
		special.puzzleTileSpecial.textMesh = special.puzzleTileSpecial.gameObject.AddComponent<TextMesh>();
		special.puzzleSpecialMove = SpecialMove(engine, special.gameObject, superDestroyer);
		canvas.puzzleTileSpecialSystem = special;

		canvas.ghostingObject = Add<PuzzleGhosting>(board, "Ghost", false);
		canvas.bigGhostObject = Add<PuzzleGhosting>(board, "BigGhost");
		canvas.bigGhostObject.animator = canvas.bigGhostObject.gameObject.AddComponent<Animator>();

		PuzzleTileHolder holder = Add<PuzzleTileHolder>(board, "Holder");
		holder.engine = engine;
		holder.previewMesh = Add<MeshRenderer>(holder.gameObject, "Preview");
		holder.puzzleTile = Add<PuzzleTile>(holder.gameObject, "Held");
		holder.puzzleTile.tileColumn = canvas.puzzleStack;
		canvas.puzzleTileHolder = holder;

		PuzzlePushMover mover = Add<PuzzlePushMover>(board, "Lift");
		mover.engine = engine;
		mover.tableParent = Child(board, "TableParent");
		mover.movingTable = Add<MeshRenderer>(board, "MovingTable");
		canvas.pushMover = mover;

		canvas.mainCharacter = Wire(Add<PuzzleMainCharacter>(board, "Baker"));
		canvas.table = Add<PuzzleTable>(board, "Table");
		canvas.table.engine = engine;
		canvas.table.animator = canvas.table.gameObject.AddComponent<Animator>();

		return canvas;
	}

	static PuzzleColumn Column(PuzzlerEngine engine, GameObject board, string name, int height, bool isStack)
	{
		PuzzleColumn column = Add<PuzzleColumn>(board, name);
		column.engine = engine;
		column.isStack = isStack;
		column.puzzleTile = new PuzzleTile[height];
		for (int r = 0; r < height; r++)
		{
			PuzzleTile slot = Add<PuzzleTile>(column.gameObject, "Slot " + r);
			slot.transform.localPosition = new Vector3(0, r * 1.311876f, 0);
			slot.tileColumn = column;
			slot.dontCheck = !isStack && r < 3;
			column.puzzleTile[r] = slot;
		}
		return column;
	}

	static SuperAnimation SuperAnimation(PuzzlerEngine engine, GameObject parent, string name)
	{
		SuperAnimation animation = Add<SuperAnimation>(parent, name, false);
		animation.engine = engine;
		foreach (string state in new[] { "", "Attack" })
		{
			ClipEvent(animation.gameObject, state, "DestroyBread");
			animation.animator = ClipEvent(animation.gameObject, state, "Finished");
		}
		ClipEvent(animation.gameObject, "End", "Finished");
		return animation;
	}

	// The skills a round applies (P9): the level bought (PlayerPrefs "Skill_<name>") goes to the receiver the skill names.
	static Upgrade[] RoundUpgrades(PuzzleCanvas canvas)
	{
		return Array.ConvertAll(Skills, skill => new Upgrade
		{
			name = skill.name, playerUpgrade = skill,
			upgradeObject = skill.method == "Upgrade" ? canvas.puzzleTileHolder.gameObject : canvas.gameObject
		});
	}

	static ComboPopupSystem BuildPopups(PuzzlerEngine engine, GameObject root)
	{
		ComboPopupSystem popups = root.AddComponent<ComboPopupSystem>();
		popups.engine = engine;
		popups.comboPopup = new[] { Popup(root, "Combo 1"), Popup(root, "Combo 2"), Popup(root, "Combo 3") };
		GameObject images = Child(popups.comboPopup[0].gameObject, "Images");
		popups.comboPopup[0].randomizeImages = new[] { Child(images, "Image") };
		popups.readyPopup = Popup(root, "Ready");
		popups.levelUpPopup = Popup(root, "LevelUp");
		popups.speedUpPopup = Popup(root, "SpeedUp");
		popups.missionLeftPopup = Popup(root, "MissionLeft");
		popups.missionLeftPopup.miscTexts = new[] { Add<Text>(popups.missionLeftPopup.gameObject, "Praise") };
		popups.superGetPopup = Popup(root, "SuperGet");
		popups.missionCompletePopup = Popup(root, "MissionComplete");
		popups.orderBeforeCompletePopup = Popup(root, "OrderBeforeComplete");
		popups.orderCompletePopup = Popup(root, "OrderComplete");
		popups.specialPopup = Popup(root, "Special");
		ClipEvent(popups.specialPopup.gameObject, "Finished", "ComboEnded");
		popups.tableLights = Add<Animator>(root, "TableLights", false);
		popups.customerAnimator = Add<Animator>(root, "Customer");
		return popups;
	}

	static ComboPopups Popup(GameObject parent, string name)
	{
		ComboPopups popup = Add<ComboPopups>(parent, name, false);
		popup.randomizeText = popup.gameObject.AddComponent<Text>();
		ClipEvent(popup.gameObject, "", "ComboEnded");
		return popup;
	}

	// The camera system moves its rig between its points; the camera is the rig's child, so what moves the camera itself
	// (the timed round's game over takes it to the table) does not pull against the rig.
	static FixedCameraSystem BuildCamera(PuzzlerEngine engine, params string[] extraPoints)
	{
		GameObject rig = new GameObject("CameraRig");
		FixedCameraSystem cameraSystem = rig.AddComponent<FixedCameraSystem>();
		cameraSystem.engine = engine;
		GameObject cameraObject = Child(rig, "Camera");
		cameraObject.tag = "MainCamera";
		cameraSystem.camera = cameraObject.AddComponent<Camera>();
		string[] points = new[] { "default", "super", "gameover", "gameover Lose", "gameover Lose Time", "gameover before win" }.Concat(extraPoints).ToArray();
		cameraSystem.fixedCameraPoint = new FixedCameraPoint[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			cameraSystem.fixedCameraPoint[i] = new FixedCameraPoint
			{
				name = points[i], position = new Vector3(0, 10 + i, -20), fieldOfView = 60,
				enabledObjects = new GameObject[0], forceDisableObjects = new GameObject[0]
			};
		}
		engine.cameraSystem = cameraSystem;
		return cameraSystem;
	}

	// One drop button a column; a full column shows its warning, which is also the canvas's full-column countdown.
	static void BuildDropButtons(PuzzlerEngine engine, PuzzleCanvas canvas, GameObject ui)
	{
		Canvas uiCanvas = ui.AddComponent<Canvas>();
		FollowMouseScreenUIOnEnable tap = Add<FollowMouseScreenUIOnEnable>(ui, "TapEffect", false);
		tap.engine = engine;
		tap.canvas = uiCanvas;
		tap.animator = tap.gameObject.AddComponent<Animator>();
		tap.bread = Add<Image>(tap.gameObject, "Bread");
		engine.tapEffect = tap;
		canvas.puzzleStackFullLoseCounter = new PuzzleStackFullLoseCounter[3];
		for (int c = 0; c < 3; c++)
		{
			DropBreadButton drop = Add<DropBreadButton>(ui, "Drop " + c);
			drop.column = canvas.puzzleColumn[c];
			drop.image = drop.gameObject.AddComponent<Image>();
			drop.gameObject.AddComponent<Button>();
			drop.highlightSprite = Add<SpriteRenderer>(drop.gameObject, "Highlight", false);
			PuzzleStackFullLoseCounter full = Add<PuzzleStackFullLoseCounter>(drop.gameObject, "FullWarning", false);
			full.engine = engine;
			full.text = full.gameObject.AddComponent<Text>();
			drop.fullWarning = full.gameObject;
			canvas.puzzleStackFullLoseCounter[c] = full;
		}
		Host.Persist(Add<Button>(ui, "Hold").onClick, canvas.puzzleTileHolder, "HoldTile");
	}

	// The mission round's own buttons and popups: speed-up, replay, stats, revive.
	static void BuildRoundButtons(PuzzlerEngine engine, GameObject ui)
	{
		PuzzleCanvas canvas = engine.puzzleCanvas;
		Add<SpeedUpLiftButton>(ui, "SpeedUp").mover = canvas.pushMover;
		ReplayPuzzleButton replay = Add<ReplayPuzzleButton>(ui, "Replay");
		replay.engine = engine;
		Host.Persist(replay.gameObject.AddComponent<Button>().onClick, replay, "Replay");
		StatBoard stats = Add<StatBoard>(ui, "Stats", false);
		stats.time = Add<Text>(stats.gameObject, "Time");
		stats.gameCanvas = canvas;

		// After a loss with a score: pay coins to clear the table and play on (P6), or decline.
		RevivePopup revive = Add<RevivePopup>(ui, "RevivePopup", false);
		revive.canvas = canvas;
		revive.popupModal = revive.gameObject.AddComponent<PopupModal>();
		ClipEvent(revive.gameObject, "Close", "DeactivateUI");
		BuyScript pay = revive.gameObject.AddComponent<BuyScript>();
		pay.buyType = UnlockableItemType.TableReset;
		Add<Button>(revive.gameObject, "Okay").onClick.AddListener(() => pay.Buy(false));
		Button cancel = Add<Button>(revive.gameObject, "Cancel");
		Host.Persist(cancel.onClick, revive, "ClearTableReviveCancel");
		Host.Persist(cancel.onClick, revive.popupModal, "Close");
		canvas.revivePopup = revive.gameObject;
	}
}
