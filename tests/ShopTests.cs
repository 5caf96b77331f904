using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	static GameObject Popup(Popups popup)
	{
		return Find("Popups/" + popup);
	}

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

		Assert.Equal(500, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(1, PlayerInfo.Instance.BreadSetID);
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, PlayerInfo.Instance.BreadSetArray);
		Assert.True(sweet.toggle.activeSelf);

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
		Host.Click(Tile<BreadSetUI>("Shop/BreadSets/Content", t => t.data.index == 1).transform.Find("BuyButton").gameObject);
		Confirm();

		Assert.True(Popup(Popups.CoinInAppPurchasePopup).activeSelf);
		Assert.Equal(999, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.False(PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.BreadSet, 1));
		Assert.Equal(0, PlayerInfo.Instance.BreadSetID);
	}

	[Fact]
	public void E2_CustomSetIsBuiltByDraggingBunsIntoItsSlots()
	{
		LaunchToMenu();
		BreadUI bunSix = Tile<BreadUI>("Shop/BunBuilder/Buns", b => b.data.index == 6);
		Host.Drag(bunSix.gameObject, Find("Shop/BunBuilder/Slot 2"));
		Host.Frame();
		Host.Click(Find("Shop/BunBuilder/Save"));

		Assert.Equal(new[] { 0, 1, 6, 3, 4, 5 }, PlayerInfo.Instance.BreadSetArray);
		NoScriptErrors();
	}

	[Fact]
	public void E3_BuyAndEquipAnAvatar()
	{
		LaunchToMenu();
		PlayerInfo.Instance.AddBreadCurrency(2500);
		Host.Click(Tile<AvatarUI>("Shop/Avatars/Avatars", a => a.data.index == 1).gameObject);
		Confirm();

		Assert.Equal(500, PlayerInfo.Instance.PlayerBreadCurrency);
		Assert.Equal(1, PlayerInfo.Instance.PlayerCharacter);
		Assert.Equal(1, AssetList.Instance.SoloUserCharacter.index);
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
		AssetList.Instance.Unlock(UnlockableItemType.Avatar, 1);
		AssetRandomizer randomizer = Find("Shop/Randomizer").GetComponent<AssetRandomizer>();
		randomizer.RandomAvatar();
		Host.Run(1f);
		Assert.Equal(1, PlayerInfo.Instance.PlayerCharacter);

		randomizer.RandomBread();
		Host.Run(1f);
		Assert.Equal(AssetList.Instance.breadSet[PlayerInfo.Instance.BreadSetID].bunsID, PlayerInfo.Instance.BreadSetArray);
	}

	[Fact]
	public void E11_GalleryShowsUnlockedCustomersAndTheirInfo()
	{
		LaunchToMenu();
		TrophyLoader gallery = Find("Shop/Gallery").GetComponent<TrophyLoader>();
		Assert.Equal("1", gallery.trophyNumber.text);
		TrophyUI known = Tile<TrophyUI>("Shop/Gallery", t => t.data.index == 0);
		Host.Click(known.gameObject);
		Assert.True(gallery.trophyInfoPanel.gameObject.activeSelf);
		Assert.Equal("Customer 0", gallery.trophyInfoPanel.customerName.text);
		Assert.Equal("???", Tile<TrophyUI>("Shop/Gallery", t => t.data.index == 1).trophyName.text);

		SpecialUnlockable special = new GameObject("Special").AddComponent<SpecialUnlockable>();
		special.unlockables = UnlockableItemType.Avatar;
		special.unlockValue = 1;
		special.SpecialUnlock();
		Assert.True(PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, 1));
	}

	[Fact]
	public void E13_BadgesCountWhatThePlayerCanAfford()
	{
		LaunchToMenu();
		GameObject badges = Find("Shop/Badges");
		Assert.False(badges.transform.Find("All").gameObject.activeSelf);

		PlayerInfo.Instance.AddBreadCurrency(2000);
		badges.GetComponent<BalloonNotification>().Check();
		Assert.Equal("3", badges.transform.Find("All/Count").GetComponent<Text>().text);
		Assert.Equal("1", badges.transform.Find("BreadSets/Count").GetComponent<Text>().text);
		Assert.Equal("1", badges.transform.Find("Characters/Count").GetComponent<Text>().text);
		Assert.Equal("1", badges.transform.Find("Upgrades/Count").GetComponent<Text>().text);
	}
}
