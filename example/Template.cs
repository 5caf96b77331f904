// Code from the earlier mini-game template, as its own scenes held it: six mini-games at build indexes 2-7 (the
// select menu loads game id's scene with LoadingScreen.LoadScene(id+2)) and the 3-D select menu with its award
// wall and item store. Nothing in the bread game loads these scenes.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string GameSelect = "Game Select";
	public static readonly string[] MiniGames = { "Eels", "Cliffs", "Swordfight", "Giant", "Battle of Wits", "Fire Swamp" };

	// Registered right after "Intro", so that the mini-games take build indexes 2-7 as the select menu counts them.
	static partial void RegisterTemplate()
	{
		for (int i = 0; i < MiniGames.Length; i++)
		{
			Host.RegisterScene(MiniGames[i], i == 4 ? (Action)BuildBattleOfWits : BuildMiniGame);
		}
		Host.RegisterScene(GameSelect, BuildGameSelect);
	}

	// A mini-game: the engine and its hud (intro shown until a tap), a camera that keeps climbing, rocks and
	// collectables spawned each time it has climbed five units, a player steered by the pointer, the particle library,
	// the end screen, and the space key mapped to the engine's AddSpeed.
	static void BuildMiniGame()
	{
		GameObject game = new GameObject("MiniGame");
		MiniGameEngine engine = game.AddComponent<MiniGameEngine>();
		IngameHud hud = Wire(game.AddComponent<IngameHud>());
		hud.engine = engine;
		hud.scoreText = Child(game, "Score").AddComponent<ScoreText>();
		hud.scoreText.text = hud.scoreText.gameObject.AddComponent<Text>();
		hud.highscoreText = Child(game, "Highscore").AddComponent<HighscoreText>();
		hud.highscoreText.text = hud.highscoreText.gameObject.AddComponent<Text>();
		engine.hud = hud;
		engine.endScreen = MiniGameEndScreen();

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<InfiniteMovingCamera>().movement = new Vector3(0, -3, 0);
		camera.GetComponent<InfiniteMovingCamera>().loopLimit = new Vector3(0, 10000, 0);

		GameObject rock = new GameObject("Rock");
		rock.tag = "Enemy";
		rock.AddComponent<EnemyTemplate>().speed = new Vector3(0, -4, 0);
		rock.AddComponent<SphereCollider>();
		rock.SetActive(false);
		GameObject gem = new GameObject("Gem");
		gem.AddComponent<CollectableTemplate>().speed = new Vector3(0, -4, 0);
		gem.AddComponent<SphereCollider>().isTrigger = true;
		gem.SetActive(false);
		GenericSpawnerSystem spawner = new GameObject("Spawner").AddComponent<GenericSpawnerSystem>();
		spawner.spawnData = new[] { new SpawnableData { spawnObject = rock }, new SpawnableData { spawnObject = gem } };
		spawner.spawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			spawner.spawnPoints[i] = Child(camera, "SpawnPoint" + i).transform;
			spawner.spawnPoints[i].localPosition = new Vector3(i * 3 - 3, 8, 10);
		}
		DistanceSpawnerSystem distance = spawner.gameObject.AddComponent<DistanceSpawnerSystem>();
		distance.spawner = spawner;
		distance.objectToDistance = camera.transform;
		distance.distancePerSpawn = new Vector3(0, 5, 0);

		InputActionTemplate input = new GameObject("Input").AddComponent<InputActionTemplate>();
		input.callbackReceiver = game;
		input.callbacks = new[] { new InputActionCallback { keycode = KeyCode.Space, message = "AddSpeed", keyPressType = KeyPressType.Down } };

		MiniGamePlayer(camera.GetComponent<Camera>());
		ParticleLibrary particles = new GameObject("Particles").AddComponent<ParticleLibrary>();
		particles.textPopup = Child(Child(particles.gameObject, "Popups"), "Popup").AddComponent<TextMesh>();
		particles.particleSet = new[] { Effect("collect"), Effect("hit") };
	}

	// The player's body follows the pointer on a plane ten units before the camera (a world-space canvas on it).
	static void MiniGamePlayer(Camera camera)
	{
		Canvas plane = Child(camera.gameObject, "PlayerPlane").AddComponent<Canvas>();
		plane.transform.localPosition = new Vector3(0, 0, 10);
		plane.worldCamera = camera;
		GameObject body = new GameObject("Player");
		body.tag = "Player";
		body.transform.position = new Vector3(0, -3, 10);
		body.AddComponent<PlayerTemplate>().rigid = body.AddComponent<Rigidbody>();
		body.AddComponent<SphereCollider>();
		body.AddComponent<FollowMouseScreenUI>().canvas = plane;
	}

	static ParticleLibrarySet Effect(string name)
	{
		GameObject effect = new GameObject(name);
		effect.AddComponent<ParticleSystem>();
		effect.SetActive(false);
		return new ParticleLibrarySet { name = name, particles = new[] { new SpawnableData { spawnObject = effect } } };
	}

	// The game-over panel (hidden until the engine's EndGame) shows the score; its back button loads the select menu,
	// which follows the mini-games in build order.
	static EndScreen MiniGameEndScreen()
	{
		EndScreen end = Wire(new GameObject("EndScreen").AddComponent<EndScreen>());
		end.endscreenWin.SetActive(false);
		end.tutorialEndscreen.SetActive(false);
		Child(end.endscreenNormal, "Back").AddComponent<GotoSceneOnClick>().scene = MiniGames.Length + 2;
		end.gameObject.SetActive(false);
		return end;
	}

	// The battle of wits adds a table of cups under an RTS camera: tapping a cup focuses a second camera on it.
	static void BuildBattleOfWits()
	{
		BuildMiniGame();
		CameraRTSTemplate main = RtsCamera("RTS Camera", true);
		CameraRTSTemplate focus = RtsCamera("Focus Camera", false);
		focus.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			GameObject cup = new GameObject("Cup" + i);
			cup.transform.position = new Vector3(i * 5 - 5, 0, 0);
			cup.AddComponent<CameraRTSFocus>().focusCamera = focus;
		}
	}

	static CameraRTSTemplate RtsCamera(string name, bool main)
	{
		GameObject rig = new GameObject(name);
		rig.transform.position = new Vector3(0, 10, -10);
		rig.transform.rotation = Quaternion.Euler(45, 0, 0);
		CameraRTSTemplate rts = rig.AddComponent<CameraRTSTemplate>();
		rts.mainCamera = main;
		rts.cameraToMove = Child(rig, "Camera").AddComponent<Camera>();
		rts.cameraToMove.orthographicSize = 30;
		return rts;
	}

	// The select menu (a strip of six games slid under a play button), the award wall and the item store.
	static void BuildGameSelect()
	{
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

		GuiSlideable navigation = Wire(new GameObject("Navigation").AddComponent<GuiSlideable>());
		navigation.verticalScroll = false;
		navigation.hasSnap = true;
		// The strip slides sideways, a game every 12 units: game 1 at x = 0, the last at x = -60. A swipe is taken where
		// the pointer's ray hits the strip's collider, which spans the game in view.
		navigation.guiEnd.localPosition = new Vector3(12 * (MiniGames.Length - 1), 0, 0);
		navigation.gameObject.AddComponent<SphereCollider>().radius = 6;
		GameSelectButton play = new GameObject("Play").AddComponent<GameSelectButton>();
		play.gameObject.AddComponent<MeshRenderer>();
		play.gameNavigation = navigation;
		play.missionStarsEmpty = new Transform[5];
		play.missionStarsFull = new Transform[5];
		play.gameNew = new GameObject[MiniGames.Length];
		play.gamePane = new GameObject[MiniGames.Length];
		Wire(play);
		play.gameTitle = (string[])MiniGames.Clone();
		play.isUnlocked = new[] { true, true, true, false, true, false };
		play.isNewGame = new[] { false, true, true, false, false, false };

		GameObject wall = new GameObject("Awards");
		Wire(wall.AddComponent<GameAwardMenu>());
		for (int i = 0; i < AchievementsP.ACHIEVEMENTS_UNLOCK; i++)
		{
			AchievementP achievement = (AchievementP)i;
			GameAwardPane pane = Wire(Child(wall, achievement.ToString()).AddComponent<GameAwardPane>());
			pane.achievement = achievement;
			pane.lockedThumbnail = new Sprite();
			pane.descriptionText.text = GameSelectButton.GetTaskText(achievement);
			pane.unlockText.text = "Unlocked!";
			pane.unlockText.gameObject.SetActive(false);
			GameObject thumbnail = Child(pane.gameObject, "Thumbnail");
			thumbnail.AddComponent<SpriteRenderer>().sprite = new Sprite();
			thumbnail.AddComponent<AudioSource>();
			pane.thumbnail = thumbnail.AddComponent<GameAwardButton>();
		}
		Child(wall, "ClearNew").AddComponent<GameAwardClearNew>();

		GameObject store = new GameObject("Store");
		GameStoreConfirm confirm = Child(store, "Confirm").AddComponent<GameStoreConfirm>();
		foreach (BuyableItems item in Enum.GetValues(typeof(BuyableItems)))
		{
			GameStoreBuy buy = Child(store, item.ToString()).AddComponent<GameStoreBuy>();
			buy.buyableItem = item;
			buy.gameStoreConfirm = confirm;
		}
	}
}
