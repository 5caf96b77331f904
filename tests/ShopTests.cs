/*
 * Drives the shop screens end to end through the test host, checking the coin display, bread-set,
 * avatar, skill and decor purchases, the randomizer, the gallery and the affordability badges.
 * Each test starts with LaunchToMenu, then clicks UI objects found by scene path and checks the
 * PlayerInfo and AssetList singletons along with the visible widgets. Persistence is checked by
 * calling Host.Restart, then Scenes.Register, then LaunchToMenu again, in that order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// The enum member's name is used as the child path under Popups, so each Popups value must
	/// match a popup object's name.
	/// </summary>
	static GameObject Popup(Popups popup)
	{
		return Find("Popups/" + popup);
	}

	/// <summary>
	/// Accepts whichever purchase is pending; the avatar tile uses the same BuyConfirmationPopup as
	/// the bread sets.
	/// </summary>
	static void Confirm()
	{
		Host.Click(Find("Popups/BuyConfirmationPopup/Yes"));
	}

	[Fact]
	public void E1_CoinBalanceIsShownThenCountedUp()
	{
		LaunchToMenu();
		Text coins = Find("Coins/Text").GetComponent<Text>();
		Assert.Equal("0", coins.text);

		PlayerInfo.Instance.AddBreadCurrency(1500);
		// After five frames the text is neither the old nor the new value, so the balance counts
		// up over time instead of jumping; 1.2 s is enough for it to reach "1,500", shown with a
		// thousands separator.
		Host.Frames(5);
		Assert.NotEqual("0", coins.text);
		Assert.NotEqual("1,500", coins.text);
		Host.Run(1.2f);
		Assert.Equal("1,500", coins.text);
		NoScriptErrors();
	}

	[Fact]
	public void E2_BuyAndEquipABreadSetKeptAcrossARestart()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(1500);
		BreadSetUI sweet = Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1);
		Host.Click(sweet.transform.Find("BuyButton").gameObject);
		Assert.True(Popup(Popups.BuyConfirmationPopup).activeSelf);
		Confirm();

		// 1500 − 500 = 1000 spent, so bread set 1 costs 1000; the 999-coin test relies on falling
		// one coin short of this.
		Assert.Equal(500, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(1, PlayerInfo.Instance.BreadSetID);
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, PlayerInfo.Instance.BreadSetArray);
		Assert.True(sweet.toggle.activeSelf);

		// Register follows Restart and comes before LaunchToMenu, so the menu can load again after
		// the restart.
		Host.Restart();
		Scenes.Register();
		LaunchToMenu();
		Assert.Equal(500, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.True(PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.BreadSet, 1));
		Assert.Equal(2, AssetList.Instance.UserBread[0].index);
		NoScriptErrors();
	}

	[Fact]
	public void E2_PurchaseIsRefusedWhenCoinsAreShort()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(999);
		GameObject buy = Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1).transform.Find("BuyButton").gameObject;
		Host.Click(buy);
		// Closing the confirmation must neither buy anything nor fall through to the coin-store
		// popup.
		Host.Click(Find("Popups/BuyConfirmationPopup/Close"));
		Host.Run(1f);
		Assert.False(Popup(Popups.BuyConfirmationPopup).activeSelf);
		Assert.False(Popup(Popups.CoinInAppPurchasePopup).activeSelf);

		Host.Click(buy);
		// When the player confirms with 999 of the 1000 coins, the coin store opens instead, and
		// no coins, unlock or equip change.
		Confirm();
		Assert.True(Popup(Popups.CoinInAppPurchasePopup).activeSelf);
		Assert.Equal(999, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.False(PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.BreadSet, 1));
		Assert.Equal(0, PlayerInfo.Instance.BreadSetID);
		Host.Click(Find("Popups/CoinInAppPurchasePopup/Close"));
		Host.Run(1f);
		Assert.False(Popup(Popups.CoinInAppPurchasePopup).activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void E2_CustomSetIsBuiltByDraggingBunsIntoItsSlotsAndGivesWayToASetEquippedLater()
	{
		LaunchToMenu();
		Host.Click(Find("Shop/Tabs"));
		BreadUI bunSix = Tile<BreadUI>("Shop/BunBuilder/Buns", b => b.data.index == 6);
		// Slot 2 is the third position (zero-based), so bun 6 replaces bun 2 in the default set
		// {0,1,2,3,4,5}.
		Host.Drag(bunSix.gameObject, Find("Shop/BunBuilder/Slot 2"));
		Host.Frame();
		Host.Click(Find("Shop/BunBuilder/Save"));
		Assert.Equal(new[] { 0, 1, 6, 3, 4, 5 }, PlayerInfo.Instance.BreadSetArray);

		Host.Click(Find("Shop/Tabs"));
		Host.Frame();
		PlayerInfo.Instance.AddBreadCurrency(1000);
		Host.Click(Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1).transform.Find("BuyButton").gameObject);
		Confirm();
		Host.Click(Find("Shop/Tabs"));
		Host.Frame();
		// Maps each builder slot to the Slot index of its contents, or −1 when it is empty, so the
		// builder must now show every bun of set 1.
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, Find("Shop/BunBuilder").GetComponent<BreadSetChecker>().slot.Select(s => s.transform.childCount > 0 ? s.GetComponent<Slot>().index : -1));
		Assert.True(Find("Shop/BunBuilder/Save").GetComponent<Button>().interactable);
		NoScriptErrors();
	}

	[Fact]
	public void E3_BuyAndEquipAnAvatar()
	{
		LaunchToMenu();
		Image portrait = Find("Menu/Menus/HomeMenu/Baker/Portrait").GetComponent<Image>();
		Assert.Equal("Avatar 0 Idle", portrait.sprite.name);
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		PlayerInfo.Instance.AddBreadCurrency(2500);
		AvatarUI tile = Tile<AvatarUI>("Shop/Avatars/Avatars", a => a.data.index == 1);
		Assert.Equal("???", tile.avatarName.text);
		Host.Click(tile.gameObject);
		Confirm();

		// 2500 − 500 = 2000, the price of avatar 1.
		Assert.Equal(500, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(1, PlayerInfo.Instance.PlayerCharacter);
		Assert.Equal(1, AssetList.Instance.SoloUserCharacter.index);
		// The name is hidden as "???" until the avatar is owned.
		Assert.Equal("Baker 1", tile.avatarName.text);
		Host.Click(Find("Menu/Menus/GalleryMenu/HomeButton"));
		Assert.Equal("Avatar 1 Idle", portrait.sprite.name);
		NoScriptErrors();
	}

	[Fact]
	public void E4_BuyASkillLevelUntilTheMax()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(5000);
		GameObject buy = Tile<UpgradeUI>("Shop/Skills", u => true).transform.Find("BuyButton").gameObject;
		Host.Click(buy);
		Assert.Equal(1, PlayerPrefs.GetInt("Skill_LiftSlowdown"));
		// Level 1 costs 500. Levels 2 and 3 together cost 4500 − 1600 = 2900. A fourth click
		// changes nothing, so 3 is the maximum level.
		Assert.Equal(4500, PlayerInfo.Instance.PlayerBreadCurrency);

		Host.Click(buy);
		Host.Click(buy);
		Assert.Equal(3, PlayerPrefs.GetInt("Skill_LiftSlowdown"));
		Assert.Equal(1600, PlayerInfo.Instance.PlayerBreadCurrency);
		Host.Click(buy);
		Assert.Equal(3, PlayerPrefs.GetInt("Skill_LiftSlowdown"));
		Assert.Equal(1600, PlayerInfo.Instance.PlayerBreadCurrency);
	}

	[Fact]
	public void E10_RandomLoadoutEquipsAnotherOwnedAvatarAndAWholeBreadSet()
	{
		LaunchToMenu();
		// With avatars 0 and 1 owned and avatar 0 equipped, the randomizer can only land on avatar
		// 1 when it picks a different avatar.
		AssetList.Instance.Unlock(UnlockableItemType.Avatar, 1);
		Host.Click(Find("Shop/Randomizer/Avatar"));
		Host.Run(1f);
		Assert.Equal(1, PlayerInfo.Instance.PlayerCharacter);
		Assert.True(Tile<AvatarUI>("Shop/Avatars/Avatars", a => a.data.index == 1).toggle.activeSelf);
		Assert.False(Tile<AvatarUI>("Shop/Avatars/Avatars", a => a.data.index == 0).toggle.activeSelf);

		Host.Click(Find("Shop/Randomizer/Bread"));
		Host.Run(1f);
		// A random bread pick equips a whole predefined set, so the equipped array must equal that
		// set's bun list.
		Assert.Equal(AssetList.Instance.breadSet[PlayerInfo.Instance.BreadSetID].bunsID, PlayerInfo.Instance.BreadSetArray);
		PlayMission(0);
		// Checks that the randomized avatar carries over into a played round.
		Assert.Equal("Avatar 1 Idle", RoundEngine.puzzleCanvas.mainCharacter.spriteIdle.sprite.name);
		NoScriptErrors();
	}

	[Fact]
	public void E11_GalleryShowsUnlockedCustomersAndTheirInfo()
	{
		LaunchToMenu();
		TrophyLoader gallery = Find("Shop/Gallery").GetComponent<TrophyLoader>();
		// One customer is unlocked at the start; locked entries show "???" as their name.
		Assert.Equal("1", gallery.trophyNumber.text);
		TrophyUI known = Tile<TrophyUI>("Shop/Gallery", t => t.data.index == 0);
		Host.Click(known.gameObject);
		Assert.True(gallery.trophyInfoPanel.gameObject.activeSelf);
		Assert.Equal("Customer 0", gallery.trophyInfoPanel.customerName.text);
		Assert.Equal("???", Tile<TrophyUI>("Shop/Gallery", t => t.data.index == 1).trophyName.text);
	}

	[Fact]
	public void E14_DecorTabShowsFloorsAndTablesBoughtOrPriced()
	{
		LaunchToMenu();
		FloorUI floor = Find("Shop/Decor/FloorTile 0").GetComponent<FloorUI>();
		Assert.Equal("Wooden Floor", floor.name.text);
		Assert.Equal("CURRENTLY EQUIPPED", floor.status.text);
		// The equipped tile shows its equipped sprite on its panel; tiles that are not owned show
		// their 2000 price instead.
		Assert.Same(floor.equippedState, floor.panel.sprite);
		Assert.Equal("BUY FOR 2000", Find("Shop/Decor/FloorTile 1").GetComponent<FloorUI>().status.text);
		Assert.Equal("CURRENTLY EQUIPPED", Find("Shop/Decor/TableTile 0").GetComponent<TableUI>().status.text);
		TableUI table = Find("Shop/Decor/TableTile 1").GetComponent<TableUI>();
		Assert.Equal("Steel Table", table.name.text);
		Assert.Equal("BUY FOR 2000", table.status.text);
		NoScriptErrors();
	}

	[Fact]
	public void E13_BadgesCountWhatThePlayerCanAffordWhenTheirMenuShowsAgain()
	{
		LaunchToMenu();
		GameObject all = Find("Menu/Menus/HomeMenu/GalleryButton/Badges/All");
		Transform badges = Find("Menu/Menus/GalleryMenu/Badges").transform;
		// Returns a badge's count text, or "-" when that badge is hidden.
		System.Func<string, string> count = kind => badges.Find(kind).gameObject.activeSelf ? badges.Find(kind + "/Count").GetComponent<Text>().text : "-";
		Assert.False(all.activeSelf);
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		Host.Click(Find("Menu/Cheats/AddBreadCurrency"));
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		// Two clicks of the currency cheat are enough for one bread set, one avatar and one
		// upgrade to each be affordable.
		Assert.Equal(new[] { "1", "1", "1" }, new[] { count("BreadSets"), count("Characters"), count("Upgrades") });

		Host.Click(Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1).transform.Find("BuyButton").gameObject);
		Confirm();
		Host.Click(Find("Menu/Menus/GalleryMenu/HomeButton"));
		// The home button's combined badge updates when the home menu shows again.
		Assert.Equal("1", all.transform.Find("Count").GetComponent<Text>().text);
		Host.Click(Find("Menu/Menus/HomeMenu/GalleryButton"));
		// After the purchase, no bread set or avatar is affordable, but one upgrade still is.
		Assert.Equal(new[] { "-", "-", "1" }, new[] { count("BreadSets"), count("Characters"), count("Upgrades") });
		NoScriptErrors();
	}
}
