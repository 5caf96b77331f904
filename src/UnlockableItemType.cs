/// <summary>
/// Eight item kinds; a default-initialized value reads as Avatar, the first.
/// </summary>
public enum UnlockableItemType
{
	Avatar,
	BreadSet,
	Coin,
	Energy,
	Mission,
	RemoveAds,
	TableReset,
	Upgrade
}
