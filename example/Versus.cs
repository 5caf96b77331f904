// The versus character select: the "VS" scene (PuzzleChangeGameType loads it for a versus game). Each player's
// side has a carousel of avatars (AvatarLoader, ScrollRectSnapAvatar), the PLAY / RANDOM / CHANGE buttons and the
// ready animation; the second side can be switched to the CPU. VersusInfo starts the loading screen
// (VersusAnimation, with the chosen characters' splash) when both are ready; its banter clip loads "Lift VS".
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string VersusSelect = "VS";

	static partial void RegisterVersus()
	{
		Host.RegisterScene(VersusSelect, BuildVersusSelect);
	}

	static void BuildVersusSelect()
	{
		UIAudio();
		GameObject tile = Host.Prefab(() =>
		{
			GameObject element = new GameObject("VersusAvatar", typeof(RectTransform));
			Wire(element.AddComponent<AvatarUI>());
			element.AddComponent<Animator>();
			return element;
		});
		VersusInfo info = new GameObject("VersusInfo").AddComponent<VersusInfo>();
		for (int i = 0; i < 2; i++)
		{
			info.players[i] = SelectPlayer(i + 1, tile);
		}
		VersusSelectPlayer second = info.players[1];
		Toggle cpu = Child(second.gameObject, "CPU").AddComponent<Toggle>();
		Host.Persist(cpu.onValueChanged, second, "ChangeMode");

		VersusAnimation loading = new GameObject("VersusAnimation").AddComponent<VersusAnimation>();
		loading.raycaster = loading.gameObject.AddComponent<GraphicRaycaster>();
		GameObject curtain = Child(loading.gameObject, "Loading");
		curtain.SetActive(false);
		GameObject banter = Child(curtain, "Banter");
		loading.animator = ClipEvent(banter, "", "StartToLoadCall");
		banter.AddComponent<BanterAnimation>().parentAnimator = loading;
		for (int i = 1; i <= 2; i++)
		{
			Child(banter, "Banter " + i).AddComponent<Text>().gameObject.AddComponent<DisplayBanter>().player = i;
		}
		VSSplashCharacters splash = banter.AddComponent<VSSplashCharacters>();
		splash.characters = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			splash.characters[i] = Child(banter, "Character " + i).AddComponent<Image>();
		}
	}

	// One side: PLAY (lock in, then ready), RANDOM, CHANGE, the avatar carousel with the centred avatar's panel.
	static VersusSelectPlayer SelectPlayer(int number, GameObject tile)
	{
		GameObject side = new GameObject("Player " + number);
		VersusSelectPlayer player = side.AddComponent<VersusSelectPlayer>();
		player.playerNo = number;
		Wire(player);
		player.equipButton_text = Child(player.equipButton.gameObject, "Text").AddComponent<Text>();
		player.randomImage.SetActive(false);
		player.equippedImage.SetActive(false);
		ClipEvent(player.equippedImage, "", "ChangeStatus", 1);
		PlayerReadyAnimation ready = player.equippedImage.AddComponent<PlayerReadyAnimation>();
		ready.selectPlayer = player;
		ready.buttons = new[] { player.equipButton };

		ScrollRect scroll = player.scrollRect;
		scroll.gameObject.AddComponent<CanvasGroup>();
		// The snap comes before the loader: on leaving the scene it shows the centred avatar before the loader clears them.
		ScrollRectSnapAvatar snap = scroll.gameObject.AddComponent<ScrollRectSnapAvatar>();
		AvatarLoader loader = scroll.gameObject.AddComponent<AvatarLoader>();
		loader.versus = true;
		loader.avatarHolder = Child(scroll.gameObject, "Avatars").AddComponent<RectTransform>();
		loader.avatarHolder.gameObject.AddComponent<HorizontalLayoutGroup>();
		loader.avatar = new[] { tile };
		AvatarInfoPanel panel = Child(side, "Info").AddComponent<AvatarInfoPanel>();
		panel.VersusGame = true;
		panel.avatarName = Child(panel.gameObject, "Name").AddComponent<Text>();
		player.avatarInfoPanel = panel;
		snap.loader = loader;
		snap.panel = loader.avatarHolder;
		snap.contentHolder = loader.avatarHolder;
		snap.center = Child(scroll.gameObject, "Center").AddComponent<RectTransform>();
		snap.avatarPanel = panel;
		snap.updateAvatar = true;
		player.scrollRectSnap = snap;
		VersusSelectCharacterScript centre = scroll.gameObject.AddComponent<VersusSelectCharacterScript>();
		centre.scrollRect = scroll;
		centre.scrollRectSnap = snap;
		scroll.content = loader.avatarHolder;
		scroll.vertical = false;
		DragTrigger(scroll.gameObject, snap);
		return player;
	}

	// What each versus board holds beyond the shared board (P13): the drop timer that adds a bread when it runs out,
	// the player's portrait, and the "CPU" label beside the second player.
	static void VersusBoards(PuzzlerEngine[] engines)
	{
		for (int i = 0; i < engines.Length; i++)
		{
			PuzzleCanvas canvas = engines[i].puzzleCanvas;
			PuzzleDropCounter counter = canvas.gameObject.AddComponent<PuzzleDropCounter>();
			counter.puzzleCanvas = canvas;
			counter.text = Add<Text>(canvas.gameObject, "DropTimer");
			counter.hurryText = Add<Animator>(counter.text.gameObject, "Hurry").gameObject;
			canvas.puzzleDropCounter = counter;
			CharacterLoader portrait = Add<CharacterLoader>(engines[i].hud.gameObject, "Portrait");
			portrait.index = i + 1;
			portrait.character = portrait.gameObject.AddComponent<Image>();
		}
		Child(engines[1].hud.gameObject, "CPU").AddComponent<CheckIfCPU>();
	}
}
