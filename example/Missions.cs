// Missions: the MissionSet prefabs (Resources "MissionSets/<id>") and the "Intro" scene's mission map, briefing and skip.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The missions on the map; each has a set registered.
	public const int MapMissions = 16;

	/// <summary>
	/// Registers one set for every id from 0 to MapMissions - 1, which is 0 to 15, matching the map
	/// buttons' missionSetID values. Ids 0 to 3 are written out by hand. The loop fills ids 4 to 15
	/// with the same 3,000-point score goal and alternates the customer by id % 2: id 4 gets
	/// customer 0, id 5 gets customer 1.
	/// </summary>
	static partial void RegisterMissions()
	{
		RegisterMissionSet(0, 0, "", new[] { Goal(MissionType.Score, 3000) },
			"Morning! One order to start the day.", "Bake and sell breads worth 3,000 points.", "A fine start!");
		// The bread argument counts from zero here. 2 is what the text calls the third bread, and
		// mission 3's Sell goal uses 0 for the first bread.
		RegisterMissionSet(1, 1, "", new[] { Goal(MissionType.Sell, 5, 2), Goal(MissionType.Score, 2000) },
			"I need my favourite bun.", "Sell 5 of the third bread and score 2,000.", "Just what I wanted.");
		RegisterMissionSet(2, 0, "", new[] { Goal(MissionType.RunningCombo, 3) },
			"Show me some skill.", "Make three 2x combos.", "Impressive!");
		// This is the only set with a custom name; the others pass an empty string.
		RegisterMissionSet(3, 1, "The Mayor", new[] { Goal(MissionType.Combination, 2), Goal(MissionType.Sell, 10, 0) },
			"A feast for the town hall!", "Two two-in-ones and 10 of the first bread.", "The town is fed.");
		for (int id = 4; id < MapMissions; id++)
		{
			RegisterMissionSet(id, id % 2, "", new[] { Goal(MissionType.Score, 3000) },
				"Another busy day at the bakery.", "Bake and sell breads worth 3,000 points.", "Well baked!");
		}
	}

	/// <summary>
	/// Builds one goal. The bread index defaults to 0, so goals that don't name a bread still carry
	/// breadnumber 0.
	/// </summary>
	static Mission Goal(MissionType type, int goal, int bread = 0)
	{
		return new Mission { missionType = type, goal = goal, breadnumber = bread };
	}

	/// <summary>
	/// Registers a builder under "MissionSets/&lt;id&gt;" rather than a finished object. The lambda
	/// captures the arguments and copies them into a new MissionSet component on its own
	/// GameObject. It returns that GameObject, not the component.
	/// </summary>
	static void RegisterMissionSet(int id, int customer, string customName, Mission[] goals, string intro, string text, string win)
	{
		Host.RegisterResource("MissionSets/" + id, Host.Prefab(() =>
		{
			MissionSet set = new GameObject("MissionSet " + id).AddComponent<MissionSet>();
			set.missionId = id;
			set.customerId = customer;
			set.customName = customName;
			set.introDialogue = intro;
			set.missionText = text;
			set.winText = win;
			// Every set gets the same limit of 480 and the same three star thresholds. The first
			// threshold equals the limit, and each later one halves the one before: 480, 240, 120.
			set.limit = 480;
			set.starRequirement = new[] { 480, 240, 120 };
			// scoreGoal is fixed at 3000 for every set, whatever Score goal sits in the goals
			// array.
			set.scoreGoal = 3000;
			// The caller's array is stored by reference, so each registered set keeps the array
			// built for it in RegisterMissions.
			set.mission = goals;
			return set.gameObject;
		}));
	}

	/// <summary>
	/// Builds the mission part of the menu. BuildBriefing runs before BuildSkipPopup because its
	/// result is passed there. The locked popup and the transition windows hang off persistent
	/// objects and return early when they already exist.
	/// </summary>
	static partial void IntroMissions(GameObject menu)
	{
		GameObject missions = Child(menu, "Missions");
		missions.AddComponent<PoolManager>();
		Camera camera = Child(missions, "MapCamera").AddComponent<Camera>();
		// Tagging the map camera "MainCamera" makes Camera.main return it while this menu is
		// loaded.
		camera.gameObject.tag = "MainCamera";
		MissionSetUI briefing = BuildBriefing(missions);
		BuildMap(missions);
		BuildSkipPopup(briefing);
		BuildLockedPopup();
		BuildTransitionWindows();
		BuildResult(missions);
	}

	// The result window shown back in the menu after a round (EndscreenEnable opens it when a game has just ended).
	static void BuildResult(GameObject missions)
	{
		MissionWindow result = Child(missions, "Result").AddComponent<MissionWindow>();
		result.gameObject.SetActive(false);
		// Registers three AnimateStars events on the result, passing star index 0, 1 and 2 in
		// turn.
		for (int i = 0; i < 3; i++)
		{
			ClipEvent(result.gameObject, "", "AnimateStars", i);
		}
		GameObject window = Child(result.gameObject, "Window");
		window.AddComponent<Animator>();
		result.missionWindow = window;
		result.missionText = Child(window, "Title").AddComponent<Text>();
		result.introDialogue = Child(window, "Intro").AddComponent<Text>();
		result.customerText = Child(window, "CustomerName").AddComponent<Text>();
		result.customerImage = Child(window, "Customer").AddComponent<Image>();
		result.missionSubSets = new MissionSubSet[3];
		for (int i = 0; i < 3; i++)
		{
			// rareImage, miniStars and sunray are read right after Wire, so Wire must leave them
			// set on the row.
			MissionSubSet row = Wire(Child(window, "Star " + (i + 1)).AddComponent<MissionSubSet>());
			row.rareImage.SetActive(false);
			row.miniStars.SetActive(false);
			row.sunray.SetActive(false);
			result.missionSubSets[i] = row;
		}
		BuildChecklist(window);
		result.playNextButton = Child(window, "PlayNext").AddComponent<Button>();
		Host.Persist(result.playNextButton.onClick, result, "PlayLatest");
		Host.Persist(Child(window, "Close").AddComponent<Button>().onClick, result, "Close");
		// Both the win and the lose endscreen point at this one result window, so a round ends in
		// the same window either way.
		EndscreenEnable endscreen = Child(missions, "Endscreen").AddComponent<EndscreenEnable>();
		endscreen.endscreenWin = result.gameObject;
		endscreen.endscreenLose = result.gameObject;
	}

	// The result's checklist of the round's goals (a briefing's goal list): ticked one by one, then "complete".
	static void BuildChecklist(GameObject window)
	{
		// Three goal rows, each with a Tick toggle. The MissionSetEndscreen on the same object is
		// wired and then pointed at this MissionSetUI.
		MissionSetUI goals = Child(window, "Goals").AddComponent<MissionSetUI>();
		goals.missionSubSets = new MissionSubSet[3];
		for (int i = 0; i < 3; i++)
		{
			MissionSubSet row = Child(goals.gameObject, "Goal " + (i + 1)).AddComponent<MissionSubSet>();
			row.toggle = Child(row.gameObject, "Tick").AddComponent<Toggle>();
			goals.missionSubSets[i] = row;
		}
		MissionSetEndscreen checklist = Wire(goals.gameObject.AddComponent<MissionSetEndscreen>());
		checklist.missionSetUI = goals;
	}

	// The locked-mission popup under the persistent root: a close that plays its close clip, which hides it.
	static void BuildLockedPopup()
	{
		// The popup is found by the enum name under PopupSystem.Instance. If no such child exists,
		// .gameObject throws.
		GameObject popup = PopupSystem.Instance.transform.Find(Popups.LockedMission.ToString()).gameObject;
		// A PopupModal means an earlier load already built this popup, which sits under the
		// persistent root. Returning keeps it from being built twice.
		if (popup.GetComponent<PopupModal>() != null)
		{
			return;
		}
		// Closable adds the PopupModal that the check above looks for.
		Closable(popup).isMissionLockedPopup = true;
		Child(popup, "Message").AddComponent<Text>().text = "Finish the missions before this one to unlock it.";
	}

	// The persistent transition's mission and won windows: the blacker's controller shows one by its "Type" (2 into a round,
	// 3 won). The won clip holds the load until the win text is typed; the exit clip clears it.
	static void BuildTransitionWindows()
	{
		SceneSwitchAnimationAnimator blacker = SceneSwitchAnimation.Instance.animator;
		// The "Mission" child is the marker that both windows were already built on an earlier
		// load.
		if (blacker.transform.Find("Mission") != null)
		{
			return;
		}
		// Builds the "Mission" window first (win false) and then "Won" (win true). Both start
		// inactive.
		foreach (bool win in new[] { false, true })
		{
			TransitionWindow window = Child(blacker.gameObject, win ? "Won" : "Mission").AddComponent<TransitionWindow>();
			window.gameObject.SetActive(false);
			window.win = win;
			window.customerName = Child(window.gameObject, "CustomerName").AddComponent<Text>();
			window.customerImage = new[] { Child(window.gameObject, "Customer").AddComponent<Image>() };
			window.missionBalloon = Balloons(window.gameObject);
			window.missionText = Child(window.gameObject, "Text").AddComponent<Text>();
			// Ties the window to the blacker's state "Type=2" or "Type=3". Only the won state
			// names a function, FinishedAnimationWaitForButton. The mission state passes an empty
			// one.
			ClipEvent(blacker.gameObject, win ? "Type=3" : "Type=2", win ? "FinishedAnimationWaitForButton" : "", null, window.gameObject);
			if (win)
			{
				// Only the won window's text types itself. The blacker's autoTyper points at this
				// AutoType, which ClearAutoType on the exit clip releases.
				AutoType typing = window.missionText.gameObject.AddComponent<AutoType>();
				typing.sceneSwitchAnimation = blacker.sceneSwitchAnimation;
				blacker.autoTyper = typing;
			}
		}
		// Registered once, after the loop, rather than for each window.
		ClipEvent(blacker.gameObject, "FullBlackerAnimationExit", "ClearAutoType");
	}

	/// <summary>
	/// Builds the scroll map: one chapter with 16 mission slots, a fog, and a pooled button prefab.
	/// Two components, MissionGoalLoader and MissionMapUI, are handed the same pointer, latest
	/// pointer and fog objects.
	/// </summary>
	static void BuildMap(GameObject missions)
	{
		GameObject map = Child(missions, "Map");
		map.AddComponent<RectTransform>();
		ScrollRect scroll = Child(map, "Scroll").AddComponent<ScrollRect>();
		scroll.content = Child(scroll.gameObject, "Content").AddComponent<RectTransform>();
		GameObject pointer = Child(scroll.content.gameObject, "Pointer");
		pointer.AddComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
		pointer.AddComponent<Animator>();
		GameObject latest = Child(scroll.content.gameObject, "PointerLatest");
		latest.AddComponent<RectTransform>();

		MapChapterScript chapter = Child(scroll.content.gameObject, "Chapter 1").AddComponent<MapChapterScript>();
		chapter.MapPointersContainer = Child(chapter.gameObject, "Pointers").AddComponent<RectTransform>();
		// The slot transforms are gathered here for the chapter art further down.
		Transform[] pointers = new Transform[MapMissions];
		for (int i = 0; i < MapMissions; i++)
		{
			RectTransform slot = Child(chapter.MapPointersContainer.gameObject, "Mission " + (i + 1)).AddComponent<RectTransform>();
			slot.sizeDelta = new Vector2(100f, 100f);
			// Each slot sits 300 units below the one before and 0.5 further along z. For example,
			// i = 2 (Mission 3) lands at (0, -600, 1).
			slot.localPosition = new Vector3(0f, -300f * i, 0.5f * i);
			MissionButton button = slot.gameObject.AddComponent<MissionButton>();
			button.missionSetID = i;
			// Five sprites in a fixed order: 0, 1, 2 and 3 stars, then locked. Art returns null
			// for a path with no sprite.
			button.sprites = new[] { Art("Map/Mission 0 stars"), Art("Map/Mission 1 star"), Art("Map/Mission 2 stars"), Art("Map/Mission 3 stars"), Art("Map/Mission locked") };
			pointers[i] = slot;
		}

		MapFog fog = Child(scroll.content.gameObject, "Fog").AddComponent<MapFog>();
		// fogs and fogMissionIds are parallel arrays of equal length: "Fog 3" is paired with
		// mission id 2.
		fog.fogs = new[] { Child(fog.gameObject, "Fog 3") };
		fog.fogMissionIds = new[] { 2 };

		// The button prefab handed to the loader. Its Number text and State image are its own
		// children.
		GameObject look = Host.Prefab(() =>
		{
			GameObject pooled = new GameObject("MapMissionButton", typeof(RectTransform));
			pooled.AddComponent<Button>();
			pooled.AddComponent<Animator>();
			MapMissionButton view = pooled.AddComponent<MapMissionButton>();
			view.text = Child(pooled, "Number").AddComponent<Text>();
			view.image = Child(pooled, "State").AddComponent<Image>();
			return pooled;
		});
		MissionGoalLoader loader = map.AddComponent<MissionGoalLoader>();
		loader.prefab = look;
		loader.mapChapters = new[] { chapter };
		// scrollRect gets the RectTransform of the Scroll object, while scrollContent gets its
		// Content child.
		loader.scrollRect = scroll.GetComponent<RectTransform>();
		loader.scrollContent = scroll.content;
		loader.mapPointer = pointer;
		loader.mapPointerLatest = latest;
		loader.mapFog = fog;

		// The map's chapter art, shown near the view; it points at the same buttons along z.
		MapChapter art = Child(map, "Chapter 1 Art").AddComponent<MapChapter>();
		// Gets the same slot transforms that the loader's chapter holds.
		art.mapPointers = pointers;
		MissionMapUI mapUI = Child(missions, "MapUI").AddComponent<MissionMapUI>();
		mapUI.scrollRect = scroll;
		mapUI.scrollCamera = Child(mapUI.gameObject, "ScrollCamera").transform;
		mapUI.mapChapters = new[] { art };
		mapUI.mapPointer = pointer;
		mapUI.mapPointerLatest = latest;
		mapUI.mapFog = fog;
		// Wire runs last, after every field above is set.
		Wire(mapUI);
	}

	/// <summary>
	/// Builds the briefing window, its three star rows, its goal balloons and its Skip, Close and
	/// Play buttons. It returns the MissionSetUI for the skip popup.
	/// </summary>
	static MissionSetUI BuildBriefing(GameObject missions)
	{
		MissionSetUI ui = Child(missions, "Briefing").AddComponent<MissionSetUI>();
		GameObject window = Child(ui.gameObject, "Window");
		window.AddComponent<Animator>();
		ui.missionWindow = window;
		ui.bannerAd = window.AddComponent<DisplayBannerAd>();
		ui.missionText = Child(window, "Title").AddComponent<Text>();
		ui.introDialogue = Child(window, "Intro").AddComponent<Text>();
		ui.autoType = Child(window, "Dialogue").AddComponent<AutoType>();
		// The Dialogue object carries a Text next to its AutoType.
		ui.autoType.gameObject.AddComponent<Text>();
		ui.customerName = Child(window, "CustomerName").AddComponent<Text>();
		ui.customerImage = new[] { Child(window, "Customer").AddComponent<Image>() };
		ui.objectiveText = Child(window, "Objective").AddComponent<Text>();
		ui.specialGameObject = Child(window, "Tutorial");
		ui.missionSubSets = new MissionSubSet[3];
		for (int i = 0; i < 3; i++)
		{
			// Unlike the result's rows, these rows are not wired. They get only a Toggle and a
			// Time text.
			MissionSubSet row = Child(window, "Star " + (i + 1)).AddComponent<MissionSubSet>();
			row.toggle = Child(row.gameObject, "Toggle").AddComponent<Toggle>();
			row.missionText = Child(row.gameObject, "Time").AddComponent<Text>();
			ui.missionSubSets[i] = row;
		}
		ui.missionBalloon = Balloons(window);

		ui.finishMissionButton = Child(window, "Skip").AddComponent<Button>();
		Host.Persist(ui.finishMissionButton.onClick, ui, "SkipMission");
		Button close = Child(window, "Close").AddComponent<Button>();
		Host.Persist(close.onClick, ui, "Close");
		// Play has two listeners: the briefing's Play, then ChangeGame on a PuzzleChangeGameType
		// set to EndlessLift.
		Button play = Child(window, "Play").AddComponent<Button>();
		PuzzleChangeGameType start = play.gameObject.AddComponent<PuzzleChangeGameType>();
		start.gameType = PuzzleGameType.EndlessLift;
		Host.Persist(play.onClick, ui, "Play");
		Host.Persist(play.onClick, start, "ChangeGame");

		// The open clip (its "Show" state) types the dialogue and fills the star rows; a tap finishes the line.
		window.AddComponent<AutoTextReference>().autoType = ui.autoType;
		window.AddComponent<AutoTypeMouseDownSkipper>().autoType = ui.autoType;
		window.AddComponent<MissionStarAnimate>().missionSubSets = ui.missionSubSets;
		ClipEvent(window, "Show", "StartAutoType");
		for (int i = 0; i < 3; i++)
		{
			ClipEvent(window, "Show", "AnimateStar", i);
		}
		// Only the Window is hidden. The Briefing object that holds the MissionSetUI stays active.
		window.SetActive(false);
		return ui;
	}

	// The skip popup under the persistent root: its price and its button, a BuyScript for a mission, and its Close.
	static void BuildSkipPopup(MissionSetUI briefing)
	{
		GameObject popup = PopupSystem.Instance.transform.Find(Popups.SkipMission.ToString()).gameObject;
		// A BuyScript marks a skip popup already built on an earlier load.
		if (popup.GetComponent<BuyScript>() != null)
		{
			return;
		}
		BuyScript buy = popup.AddComponent<BuyScript>();
		buy.buyType = UnlockableItemType.Mission;
		popup.AddComponent<BuyScriptButtons>().text = Child(popup, "Price").AddComponent<Text>();
		PopupModal modal = Closable(popup);
		Button yes = Child(popup, "Yes").AddComponent<Button>();
		// Yes calls OnEquip on the mission BuyScript, then closes the popup through its
		// PopupModal.
		Host.Persist(yes.onClick, buy, "OnEquip");
		Host.Persist(yes.onClick, modal, "Close");
	}

	// The mission round's customer: its picture at the counter and on the order popups, and its attack every ten moves.
	static void MissionRound(PuzzlerEngine engine)
	{
		// The counter picture and both order popups share engine.mapMissionSystem, so all three
		// read the same mission set.
		ComboPopupSystem popups = engine.comboPopupSystem;
		// The scene's MissionSystem keeps the set it was saved with (the round loads the player's set as it starts).
		engine.mapMissionSystem.missionSet = MissionSystem.ChangeMissionSet(0);
		CustomerPicture(popups.customerAnimator.gameObject, engine.mapMissionSystem);
		foreach (ComboPopups popup in new[] { popups.orderBeforeCompletePopup, popups.orderCompletePopup })
		{
			popup.spriteRandomizer = CustomerPicture(popup.gameObject, engine.mapMissionSystem);
		}

		// The attack system sits under the puzzle canvas. The canvas and the angry special move
		// both keep references back to it or to the engine.
		CustomerAttackSystem attack = Child(engine.puzzleCanvas.gameObject, "CustomerAttack").AddComponent<CustomerAttackSystem>();
		attack.engine = engine;
		attack.text = Child(attack.gameObject, "Count").AddComponent<Text>();
		PuzzleSpecialMoveCustomerAngry angry = Child(attack.gameObject, "Angry").AddComponent<PuzzleSpecialMoveCustomerAngry>();
		angry.engine = engine;
		attack.customerAttack = angry;
		engine.puzzleCanvas.customerAttackSystem = attack;
	}

	/// <summary>
	/// Adds a SpriteRandomizer on a new CustomerPicture child, with a SpriteRenderer one level
	/// below. The caller gets the randomizer back to store where it needs it.
	/// </summary>
	static SpriteRandomizer CustomerPicture(GameObject parent, MissionSystem missions)
	{
		SpriteRandomizer picture = Child(parent, "CustomerPicture").AddComponent<SpriteRandomizer>();
		picture.missionSystem = missions;
		picture.spriteRenderer = Child(picture.gameObject, "Sprite").AddComponent<SpriteRenderer>();
		return picture;
	}

	static Sprite Art(string path)
	{
		// Resources.Load returns null when no sprite exists at the path.
		return Resources.Load<Sprite>(path);
	}

	// The goal balloons (briefing and round): three balloons and the thumbnails of the goal kinds.
	public static MissionBalloonSystem Balloons(GameObject parent)
	{
		MissionBalloonSystem balloons = Child(parent, "Balloons").AddComponent<MissionBalloonSystem>();
		balloons.balloons = new GameObject[3];
		balloons.images = new Image[3];
		balloons.texts = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			balloons.balloons[i] = Child(balloons.gameObject, "Balloon " + (i + 1));
			balloons.images[i] = Child(balloons.balloons[i], "Image").AddComponent<Image>();
			balloons.texts[i] = Child(balloons.balloons[i], "Goal").AddComponent<Text>();
		}
		balloons.matchTutorial = Child(balloons.gameObject, "MatchTutorial");
		balloons.missionTypeDescription = balloons.gameObject.AddComponent<MissionTypeDescriptionDefault>();
		// One description for each MissionType value, in the enum's value order. For example,
		// MissionType.Score gets the thumbnail "Missions/Score" and the name "Score".
		balloons.missionTypeDescription.missionTypes = Array.ConvertAll((MissionType[])Enum.GetValues(typeof(MissionType)),
			type => new MissionTypeDescription { missionType = type, thumbnail = Art("Missions/" + type), name = type.ToString() });
		return balloons;
	}
}
