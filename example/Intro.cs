// The "Intro" scene: the game's menu. Shop panels built as the scene and its prefabs hold them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The shared PuzzleUpgradeSystem is created first because the skill shop and the badges below
	/// both take this same instance.
	/// </summary>
	static void BuildIntro()
	{
		GameObject coins = new GameObject("Coins");
		// The coin display's text is a Text component on a child named "Text".
		coins.AddComponent<CurrencyUI>().currencyText = Child(coins, "Text").AddComponent<Text>();

		GameObject shop = new GameObject("Shop");
		PuzzleUpgradeSystem upgrades = Upgrades(shop);
		BuildBreadSetShop(shop);
		BuildAvatarShop(shop);
		BuildSkillShop(shop, upgrades);
		BuildBunBuilder(shop);
		BuildGallery(shop);
		// The randomizer lives under the shop object, next to the shop's loaders.
		BuildRandomizer(Child(shop, "Randomizer").AddComponent<AssetRandomizer>());
		BuildDecor(shop);

		GameObject menu = new GameObject("Menu");
		IntroMissions(menu);
		IntroModes(menu);
		IntroShell(menu);
		IntroRewards(menu);
		IntroTimed(menu);
		// Menus is looked up only after the menu builders above have run. If no child of that name
		// exists, Find returns null and the next line throws.
		Transform menus = menu.transform.Find("Menus");
		BuildPortrait(menus.Find("HomeMenu").gameObject);
		BuildBadges(menus, upgrades);
	}

	// The equipped baker's portrait on the home menu (read again each time the menu manager shows that menu).
	static void BuildPortrait(GameObject home)
	{
		// The portrait Image sits on a child of the loader's own "Baker" object.
		CharacterLoader baker = Child(home, "Baker").AddComponent<CharacterLoader>();
		baker.character = Child(baker.gameObject, "Portrait").AddComponent<Image>();
	}

	// The shop's badges, counted again each time the menu manager shows their menu: all that can be bought on the
	// home menu's gallery button, each kind's count in the gallery menu.
	static void BuildBadges(Transform menus, PuzzleUpgradeSystem upgrades)
	{
		// A slash path lets Find reach the nested GalleryButton under HomeMenu. The Badges objects
		// are added as children of the objects found.
		BalloonNotification home = Child(menus.Find("HomeMenu/GalleryButton").gameObject, "Badges").AddComponent<BalloonNotification>();
		BalloonNotification gallery = Child(menus.Find("GalleryMenu").gameObject, "Badges").AddComponent<BalloonNotification>();
		// Both badge sets read the same upgrade system that the skill shop sells from.
		home.puzzleUpgradeSystem = gallery.puzzleUpgradeSystem = upgrades;
		home.notifAll = Badge(home, "All");
		gallery.notifBreadsets = Badge(gallery, "BreadSets");
		gallery.notifCharacters = Badge(gallery, "Characters");
		gallery.notifUpgrades = Badge(gallery, "Upgrades");
	}

	static Text[] Badge(BalloonNotification badges, string name)
	{
		// Each badge is a one-element array holding the "Count" Text. That Text sits two levels
		// down, under a child named after the badge.
		return new[] { Child(Child(badges.gameObject, name), "Count").AddComponent<Text>() };
	}

	// The random loadout's buttons: a random owned avatar, a random bread set.
	static void BuildRandomizer(AssetRandomizer randomizer)
	{
		// Each button goes on its own child of the randomizer and is passed to Host.Persist along
		// with a method name.
		Host.Persist(Child(randomizer.gameObject, "Avatar").AddComponent<Button>().onClick, randomizer, "RandomAvatar");
		Host.Persist(Child(randomizer.gameObject, "Bread").AddComponent<Button>().onClick, randomizer, "RandomBread");
	}

	// The decor tab: floor and table tiles with their data (shown only; the shop sells neither).
	static void BuildDecor(GameObject shop)
	{
		GameObject decor = Child(shop, "Decor");
		// Builds two tiles of each kind: index 0 is the wooden floor and oak table, and index 1 is
		// the marble floor and steel table.
		for (int i = 0; i < 2; i++)
		{
			FloorUI floor = Wire(Child(decor, "FloorTile " + i).AddComponent<FloorUI>());
			floor.floor = Child(floor.gameObject, i == 0 ? "Wooden Floor" : "Marble Floor").AddComponent<Floor>();
			floor.floor.index = i;
			// The item name is the child's name, for example "Wooden Floor". The sprite is then
			// loaded from "Floors/Wooden Floor", and Resources.Load gives null if no such asset
			// exists.
			floor.floor.itemname = floor.floor.name;
			floor.floor.image = Resources.Load<Sprite>("Floors/" + floor.floor.name);
			// Only index 0 starts out both bought and equipped.
			floor.floor.isBought = floor.floor.isEquipped = i == 0;
			// Only the floor tiles get equipped and not-equipped sprites; the table tiles are
			// given none.
			floor.equippedState = Resources.Load<Sprite>("UI/Equipped");
			floor.notEquippedState = Resources.Load<Sprite>("UI/Not Equipped");

			TableUI table = Wire(Child(decor, "TableTile " + i).AddComponent<TableUI>());
			table.table = Child(table.gameObject, i == 0 ? "Oak Table" : "Steel Table").AddComponent<Table>();
			table.table.index = i;
			table.table.itemname = table.table.name;
			table.table.image = Resources.Load<Sprite>("Tables/" + table.table.name);
			table.table.isBought = table.table.isEquipped = i == 0;
		}
	}

	static void BuildBreadSetShop(GameObject shop)
	{
		GameObject tile = Host.Prefab(() =>
		{
			// Creating the object with a RectTransform makes it a UI element from the start.
			GameObject element = new GameObject("BreadSetTile", typeof(RectTransform));
			Wire(element.AddComponent<BreadSetUI>());
			element.AddComponent<Button>();
			element.AddComponent<BuyScript>().buyType = UnlockableItemType.BreadSet;
			Button buy = Child(element, "BuyButton").AddComponent<Button>();
			// The BuyScript came from AddComponent above without being kept, so it is fetched back
			// here to receive the buy button's click.
			Host.Persist(buy.onClick, element.GetComponent<BuyScript>(), "OnEquip");
			return element;
		});
		BreadSetLoader loader = Child(shop, "BreadSets").AddComponent<BreadSetLoader>();
		// Adding a RectTransform to the plain child replaces its Transform, which lets the
		// container act as a UI layout parent.
		loader.container = Child(loader.gameObject, "Content").AddComponent<RectTransform>();
		loader.container_element = tile;
	}

	static void BuildAvatarShop(GameObject shop)
	{
		GameObject tile = Host.Prefab(() =>
		{
			GameObject element = new GameObject("AvatarTile", typeof(RectTransform));
			Wire(element.AddComponent<AvatarUI>());
			Toggle toggle = element.AddComponent<Toggle>();
			// The avatar tile uses a Toggle's value change, not a button click, to reach OnEquip.
			Host.Persist(toggle.onValueChanged, element.AddComponent<BuyScript>(), "OnEquip");
			return element;
		});
		GameObject panel = Host.Prefab(() =>
		{
			GameObject element = new GameObject("AvatarInfo", typeof(RectTransform));
			Wire(element.AddComponent<AvatarInfoPanel>());
			return element;
		});
		AvatarLoader loader = Child(shop, "Avatars").AddComponent<AvatarLoader>();
		loader.infoPanel = true;
		loader.avatarHolder = Child(loader.gameObject, "Avatars").AddComponent<RectTransform>();
		loader.avatarInfoHolder = Child(loader.gameObject, "Infos").AddComponent<RectTransform>();
		// The loader takes its tile and info-panel prefabs as one-element arrays.
		loader.avatar = new[] { tile };
		loader.avatarInfoPanel = new[] { panel };
	}

	static void BuildSkillShop(GameObject shop, PuzzleUpgradeSystem upgrades)
	{
		GameObject tile = Host.Prefab(() =>
		{
			GameObject element = new GameObject("SkillTile", typeof(RectTransform));
			Wire(element.AddComponent<UpgradeUI>());
			element.AddComponent<BuyScript>().buyType = UnlockableItemType.Upgrade;
			Button buy = Child(element, "BuyButton").AddComponent<Button>();
			Host.Persist(buy.onClick, element.GetComponent<BuyScript>(), "OnEquip");
			return element;
		});
		// The skill shop shares the same upgrade system instance as the badges.
		SkillLoader loader = Wire(Child(shop, "Skills").AddComponent<SkillLoader>());
		loader.puzzleUpgradeSystem = upgrades;
		loader.skillUI = new[] { tile };
	}

	// The custom bread set: buns dragged from their containers into six slots, then saved.
	static void BuildBunBuilder(GameObject shop)
	{
		GameObject container = Host.Prefab(() =>
		{
			// Exactly one child of its own: the loader tells a held bun by a second child.
			BreadUIContainer slot = new GameObject("BreadContainer", typeof(RectTransform)).AddComponent<BreadUIContainer>();
			GameObject background = Child(slot.gameObject, "Background");
			slot.text = Child(background, "Text").AddComponent<Text>();
			slot.image = Child(background, "Image").AddComponent<Image>();
			slot.equippedState = Child(background, "Equipped");
			return slot.gameObject;
		});
		GameObject bun = Host.Prefab(() =>
		{
			BreadUI piece = Wire(new GameObject("BreadStore", typeof(RectTransform)).AddComponent<BreadUI>());
			// The bun piece is given a CanvasGroup alongside its BreadUI.
			piece.gameObject.AddComponent<CanvasGroup>();
			return piece.gameObject;
		});
		GameObject builder = Child(shop, "BunBuilder");
		BreadSetChecker checker = builder.AddComponent<BreadSetChecker>();
		checker.saveButton = Child(builder, "Save").AddComponent<Button>();
		Host.Persist(checker.saveButton.onClick, checker, "SaveBreadSet");
		// There are six slots, one for each bun a bread set holds.
		checker.slot = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			checker.slot[i] = Child(builder, "Slot " + i);
			// Each slot's Transform becomes a RectTransform so the slot can be laid out in the UI.
			checker.slot[i].AddComponent<RectTransform>();
			checker.slot[i].AddComponent<Slot>();
		}
		BreadLoader loader = builder.AddComponent<BreadLoader>();
		loader.breadSetChecker = checker;
		loader.slot = container;
		// The same container prefab is used for both slot fields.
		loader.slotNS = container;
		loader.bun = bun;
		// The bun pieces are placed under their own "Buns" holder, separate from the slots.
		loader.bunHolder = Child(builder, "Buns").AddComponent<RectTransform>();
	}

	static void BuildGallery(GameObject shop)
	{
		GameObject tile = Host.Prefab(() =>
		{
			GameObject element = new GameObject("CustomerTile", typeof(RectTransform));
			Wire(element.AddComponent<TrophyUI>());
			element.AddComponent<Button>();
			return element;
		});
		TrophyLoader gallery = Wire(Child(shop, "Gallery").AddComponent<TrophyLoader>());
		gallery.trophy = new[] { tile };
		gallery.trophyInfoPanel = Wire(Child(gallery.gameObject, "Info").AddComponent<TrophyInfoPanel>());
		// The trophy info panel starts hidden.
		gallery.trophyInfoPanel.gameObject.SetActive(false);
	}
}
