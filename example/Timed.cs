// The timed round (P16): "Main", which PuzzleChangeGameType loads for the timed mode, and "Lift Endscreen", which its
// game over loads; the menu's timed-mode button.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string Timed = "Main";
	public const string Endscreen = "Lift Endscreen";

	static partial void RegisterTimed()
	{
		Host.RegisterScene(Timed, BuildTimed);
		Host.RegisterScene(Endscreen, BuildEndscreen);
	}

	// The round's board, hud and drop buttons with the engine forced to the timed type: the engine shows the 3:00 limit,
	// and the bonus game over (camera to the table, the lift fills a column, the bonus hand takes three breads) ends it.
	static void BuildTimed()
	{
		UIAudio();
		PuzzleTileValue[] templates = Templates();
		PuzzlerEngine engine = BuildPlayer(null, PuzzleGameType.Timed, templates);
		PuzzleCanvas canvas = engine.puzzleCanvas;
		engine.gameTimeLimit = Add<GameTimeLimit>(engine.hud.gameObject, "TimeLimit", false);
		engine.gameTimeLimit.text = engine.gameTimeLimit.gameObject.AddComponent<Text>();
		EngineGameOverPuzzleBonus gameOver = engine.gameObject.AddComponent<EngineGameOverPuzzleBonus>();
		gameOver.miniGameEngine = engine;
		gameOver.puzzlerEngine = engine;
		gameOver.pushMover = canvas.pushMover;
		gameOver.tableCamera = BuildCamera(engine).camera;
		gameOver.bonusHand = Child(canvas.gameObject, "BonusHand").transform;
		gameOver.bonusHand.gameObject.SetActive(false);
		gameOver.gameOverClip = new AudioClip("Game Over");
		gameOver.objDisable = new[] { engine.tapEffect.transform.parent.gameObject };
		engine.engineGameOver = gameOver;
		BuildPreload(canvas, null, templates);
		NextBreadPreviews(canvas);
		Upgrades(canvas.gameObject).upgrades = RoundUpgrades(canvas);
	}

	// Two pages: the score (coins paid, count-up with a bread rain, best) and the bonus stars in a card carousel with
	// the way home.
	static void BuildEndscreen()
	{
		UIAudio();
		EndScreenManager manager = new GameObject("EndScreen").AddComponent<EndScreenManager>();
		GameObject score = Page(manager, "Score", true);
		EndScreenSeperateScene result = score.AddComponent<EndScreenSeperateScene>();
		result.scoreText = Add<Text>(score, "Score");
		result.highscoreText = Add<Text>(score, "Best");
		EndScreenBreadCounter counter = Add<EndScreenBreadCounter>(score, "BreadRain");
		counter.scoreText = result.scoreText;
		counter.spawnPointFirst = Child(counter.gameObject, "SpawnFirst").transform;
		counter.spawnPointSecond = Child(counter.gameObject, "SpawnSecond").transform;
		counter.breadObjects = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			counter.breadObjects[i] = (GameObject)Resources.Load("Breads/bun " + i);
		}
		counter.spawnPointSecond.localPosition = new Vector3(10, 0, 0);
		result.endScreenBreadCounter = counter;

		GameObject bonus = Page(manager, "Bonus", false);
		EndscreenScrollRect carousel = Add<EndscreenScrollRect>(bonus, "Cards");
		carousel.panel = Add<RectTransform>(carousel.gameObject, "Content");
		carousel.center = Add<RectTransform>(carousel.gameObject, "Center");
		string[] cards = { "Stars", "Home" };
		carousel.contents = new RectTransform[cards.Length];
		carousel.transformContents = new GameObject[cards.Length];
		for (int i = 0; i < cards.Length; i++)
		{
			carousel.contents[i] = Add<RectTransform>(carousel.panel.gameObject, cards[i]);
			carousel.contents[i].anchoredPosition = new Vector2(400 * i, 0);
			carousel.transformContents[i] = Child(carousel.contents[i].gameObject, "Caption");
		}
		ScrollRect scroll = carousel.gameObject.AddComponent<ScrollRect>();
		scroll.content = carousel.panel;
		scroll.vertical = false;
		DragTrigger(carousel.gameObject, carousel);

		BonusStarSet stars = carousel.contents[0].gameObject.AddComponent<BonusStarSet>();
		stars.bonusStars = new BonusStar[3];
		for (int i = 0; i < 3; i++)
		{
			BonusStar star = Add<BonusStar>(stars.gameObject, "Star " + (i + 1));
			star.animator = ClipEvent(star.gameObject, "Get Star", "Finish");
			star.quota = Add<Text>(star.gameObject, "Quota");
			star.getStarAudio = new AudioClip("Get Star");
			stars.bonusStars[i] = star;
		}
		GotoScene home = carousel.contents[1].gameObject.AddComponent<GotoScene>();
		home.sceneName = Intro;
		Host.Persist(carousel.contents[1].gameObject.AddComponent<Button>().onClick, home, "GoToScene");
	}

	// A page: shown by the manager, its clip ends the transition, its NEXT button (if not the last) pages on.
	static GameObject Page(EndScreenManager manager, string name, bool next)
	{
		GameObject page = Child(manager.gameObject, name);
		page.SetActive(false);
		EndScreenWindow window = page.AddComponent<EndScreenWindow>();
		window.manager = manager;
		window.animator = ClipEvent(page, "", "TransitionEnd");
		if (next)
		{
			Host.Persist(Add<Button>(page, "Next").onClick, window, "NextScreen");
		}
		int count = manager.screens.Length;
		System.Array.Resize(ref manager.screens, count + 1);
		manager.screens[count] = page;
		return page;
	}

	// The menu's timed-mode button: the lives check (on the briefing's set, as the other mode buttons), then "Main".
	static partial void IntroTimed(GameObject menu)
	{
		Button button = Add<Button>(menu, "Timed");
		PuzzleChangeGameType start = button.gameObject.AddComponent<PuzzleChangeGameType>();
		start.gameType = PuzzleGameType.Time;
		Host.Persist(button.onClick, start, "ChangeGame");
	}
}
