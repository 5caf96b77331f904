// Rewards and outside services: the store's billing, the daily bonus, lives, the slot machine, rewarded videos,
// the leaderboard, sharing, banners and the tester's cheat panel, built as the scenes and their popups hold them.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Registers five daily bonus rewards, one per day. For example, i = 0 gives "DAILY BONUS 1"
	/// with the single price 100, and i = 4 gives "DAILY BONUS 5" with 300. A separate "DAILY BONUS
	/// BONUS" of 1000 follows.
	/// </summary>
	static partial void RegisterRewards()
	{
		int[] days = { 100, 150, 200, 250, 300 };
		for (int i = 0; i < days.Length; i++)
		{
			Host.RegisterResource("Upgrades/Misc/DAILY BONUS " + (i + 1), Upgrade("DAILY BONUS " + (i + 1), new[] { days[i] }));
		}
		Host.RegisterResource("Upgrades/Misc/DAILY BONUS BONUS", Upgrade("DAILY BONUS BONUS", new[] { 1000 }));
		// The reels' prizes; Randomizer takes the first whose rarity is at most the roll, so the last always pays.
		Host.RegisterResource("Upgrades/Misc/SLOTMACHINE/Coins 1000", SlotPrize("Coins 1000", BuyableItemType.Coins, 1000, 0.8f));
		Host.RegisterResource("Upgrades/Misc/SLOTMACHINE/Energy", SlotPrize("Energy", BuyableItemType.Energy, 1, 0.6f));
		Host.RegisterResource("Upgrades/Misc/SLOTMACHINE/Coins 250", SlotPrize("Coins 250", BuyableItemType.Coins, 250, 0f));
	}

	/// <summary>
	/// Builds a slot prize. The amount is stored as the upgrade's only price, and the prize name
	/// doubles as its display name.
	/// </summary>
	static GameObject SlotPrize(string name, BuyableItemType type, int amount, float rarity)
	{
		return Host.Prefab(() =>
		{
			GameObject prize = new GameObject(name);
			SlotEntry entry = prize.AddComponent<SlotEntry>();
			entry.itemType = type;
			entry.rarity = rarity;
			entry.playerUpgrade = prize.AddComponent<PlayerUpgrade>();
			entry.playerUpgrade.displayName = name;
			entry.playerUpgrade.prices = new[] { amount };
			return prize;
		});
	}

	// Under the persistent root: the store's handler, the leaderboard service and the reward popups' content.
	static partial void SystemsRewards(GameObject root)
	{
		Child(root, "IAP").AddComponent<IAPHandler>();
		Child(root, "GameCenter").AddComponent<GameCenter>();
		Transform popups = root.transform.Find("Popups");

		GameObject reward = popups.Find("ReceiveReward").gameObject;
		Host.Persist(Child(reward, "Close").AddComponent<Button>().onClick, reward.AddComponent<PopupUI>(), "DeactivateUI");

		DailyBonusDisplay bonus = popups.Find("DailyBonus").gameObject.AddComponent<DailyBonusDisplay>();
		bonus.bonusBonusUI = Child(bonus.gameObject, "BonusBonus").transform;
		// The bonus-of-bonuses panel starts at zero scale and inactive.
		bonus.bonusBonusUI.localScale = Vector3.zero;
		bonus.bonusBonusUI.gameObject.SetActive(false);
		// Wire must set collectButton, which is read on the next line.
		Wire(bonus);
		Host.Persist(bonus.collectButton.onClick, bonus, "CollectBonus");
		Host.Persist(Child(bonus.gameObject, "Close").AddComponent<Button>().onClick, bonus.gameObject.AddComponent<PopupUI>(), "DeactivateUI");

		SlotMachine slot = popups.Find("SlotMachine").gameObject.AddComponent<SlotMachine>();
		ClipEvent(slot.gameObject, "Close", "DeactivateUI");
		ClipEvent(slot.gameObject, "SlotMachineTouch", "SpinIt");
		// The slot machine adds its PopupModal directly rather than through Closable, so it gets
		// no back-key close button.
		PopupModal modal = slot.gameObject.AddComponent<PopupModal>();
		slot.priceNone = Child(slot.gameObject, "PriceNone").AddComponent<SlotEntry>();
		slot.button = Child(slot.gameObject, "Handle").AddComponent<Button>();
		Host.Persist(slot.button.onClick, slot, "DragAndRelease");
		slot.closeButton = Child(slot.gameObject, "Close");
		Button close = slot.closeButton.AddComponent<Button>();
		// Closing calls ShowEndscreen first, then the modal's Close.
		Host.Persist(close.onClick, slot, "ShowEndscreen");
		Host.Persist(close.onClick, modal, "Close");
		Wire(slot);
		// panel is read only after Wire, so Wire must set it.
		slot.panel.sizeDelta = new Vector2(200f, 400f);

		// Wire must fill buyButton before its onClick is read.
		RewardedAds watchAd = Wire(popups.Find("WatchAd").gameObject.AddComponent<RewardedAds>());
		Host.Persist(watchAd.buyButton.onClick, watchAd, "WatchButton");

		Closable(popups.Find("BuyConfirmationPopup").gameObject);

		// The coin store: coin packs, remove ads and restore, opened from the menu or when coins run short.
		GameObject store = popups.Find("CoinInAppPurchasePopup").gameObject;
		Closable(store);
		// Each tile's product id is "com.example.bakery." plus its name, for example
		// "com.example.bakery.coins1000".
		StoreItem(store, "coins1000", BuyableItemType.Coins, ProductType.Consumable, 1000, "$0.99", UnlockableItemType.Coin);
		StoreItem(store, "coins5000", BuyableItemType.Coins, ProductType.Consumable, 5000, "$3.99", UnlockableItemType.Coin);
		// Remove ads is non-consumable, with no item type and a reward of 0.
		StoreItem(store, "removeAds", BuyableItemType.None, ProductType.NonConsumable, 0, "$1.99", UnlockableItemType.RemoveAds);
		OtherInAppPurchase other = store.AddComponent<OtherInAppPurchase>();
		other.restorePurchasePanelButton = Child(store, "RestorePanelButton");
		Host.Persist(Child(store, "Restore").AddComponent<Button>().onClick, other, "RestorePurchases");
	}

	// A popup's close button: PopupModal plays "Close", whose clip ends in DeactivateUI. The back key presses it while the popup is the top-most open screen.
	static PopupModal Closable(GameObject popup)
	{
		PopupModal modal = popup.AddComponent<PopupModal>();
		ClipEvent(popup, "Close", "DeactivateUI");
		Host.Persist(On<BackKeyFunction>(popup, "Close", null).GetComponent<Button>().onClick, modal, "Close");
		return modal;
	}

	static void StoreItem(GameObject store, string name, BuyableItemType type, ProductType productType, int reward, string price, UnlockableItemType buyType)
	{
		GameObject tile = Child(store, name);
		// The item index is the store's child count after the tile is added. It depends on every
		// child created before it, so reordering these calls changes the indexes.
		tile.AddComponent<IAPItemUI>().itemReference = new IAPItem(name, store.transform.childCount - 1, type, productType, reward, price,
			"com.example.bakery." + name, name, string.Empty, null, string.Empty, string.Empty, string.Empty);
		BuyScript buy = tile.AddComponent<BuyScript>();
		buy.buyType = buyType;
		Host.Persist(Child(tile, "Buy").AddComponent<Button>().onClick, buy, "OnEquip");
	}

	// The menu's rewards and services.
	static partial void IntroRewards(GameObject menu)
	{
		// This object is created loose in the scene, not under the menu.
		new GameObject("DailyBonusScript").AddComponent<DailyBonusScript>();
		GameObject badge = Child(menu, "DailyBonus");
		badge.AddComponent<Animator>();
		Host.Persist(badge.AddComponent<Button>().onClick, badge.AddComponent<DailyBonusCheck>(), "OpenDailyBonus");
		// The badge stays hidden behind the slot machine while it spins.
		Child(menu, "SlotMachineCheck").AddComponent<CheckSlotMachineIfActive>().gameObject = badge;

		Clickable(menu, "Store", typeof(OpenPremiumStore), "ManualOpenStore");

		GameObject lives = Child(menu, "BuyLife");
		BuyScript buyLife = lives.AddComponent<BuyScript>();
		buyLife.buyType = UnlockableItemType.Energy;
		lives.AddComponent<BuyScriptButtons>().text = Child(lives, "Price").AddComponent<Text>();
		// Tapping the life button buys Energy through OnEquip. BuyScriptButtons shows the price in
		// the Price text.
		Host.Persist(lives.AddComponent<Button>().onClick, buyLife, "OnEquip");

		GameObject video = Child(menu, "WatchVideo");
		RewardedAds ads = video.AddComponent<RewardedAds>();
		ads.buyButton = video.AddComponent<Button>();
		ads.itemPrice = Child(video, "Label").AddComponent<Text>();
		Host.Persist(ads.buyButton.onClick, ads, "WatchButton");

		Clickable(menu, "Leaderboard", typeof(GameCenterButton), "ShowLeaderboardUI");
		Clickable(menu, "Share", typeof(NativeShare), "ShareScreenshot");
		Clickable(menu, "MoreGames", typeof(MoreGames), "OpenMoreGames");
		Child(menu, "Banner").AddComponent<DisplayBannerAd>();
		CheckIfAdsOn bottom = Child(menu, "BottomBar").AddComponent<CheckIfAdsOn>();
		bottom.move = true;
		bottom.ammount = 1.5f;

		GameObject cheats = Child(menu, "Cheats");
		CheatEngine cheat = Wire(cheats.AddComponent<CheatEngine>());
		cheats.AddComponent<DebugPlayerInfo>();
		// Each cheat button is named after the CheatEngine method it calls with no arguments.
		foreach (string call in new[] { "SetTesterName", "AddLife", "PayLife", "WatchAdForCurrency", "PopupRewards", "ResetPrefs", "UnlockAllMissions" })
		{
			Host.Persist(Child(cheats, call).AddComponent<Button>().onClick, cheat, call);
		}
		// AddBreadCurrency needs an argument, so it gets a runtime listener passing 1000 instead
		// of a persisted call.
		Child(cheats, "AddBreadCurrency").AddComponent<Button>().onClick.AddListener(() => cheat.AddBreadCurrency(1000));
	}

	// The mission round's services: the best score reported to the board, and the tester's mission advance.
	static void RoundRewards(PuzzlerEngine engine)
	{
		engine.hud.highscoreText.reportScore = true;
		// The Cheats object is made fresh at the scene root with one AdvanceMission button.
		Clickable(new GameObject("Cheats"), "AdvanceMission", typeof(TestMissionSystem), "AdvanceMission");
	}

	/// <summary>
	/// Adds a button and a component of the given Type on one child. call must name a method of
	/// that component.
	/// </summary>
	static void Clickable(GameObject parent, string name, Type script, string call)
	{
		GameObject button = Child(parent, name);
		Host.Persist(button.AddComponent<Button>().onClick, button.AddComponent(script), call);
	}
}
