/// <summary>
/// Popup ids; PopupSystem finds each popup as a child object named exactly after the value.
/// </summary>
public enum Popups
{
	BuyConfirmationPopup,
	CoinInAppPurchasePopup,
	DailyBonus,
	HeartsReminder,
	InGameCharacter,
	InGameTableResetInsufficient,
	InGameUpgrades,
	LivesPopup,
	LockedMission,
	ReceiveReward,
	SkipMission,
	SlotMachine,
	UpgradesReminder,
	WatchAd
}
