/// <summary>
/// What a bought item grants; None, the default, grants nothing.
/// </summary>
public enum BuyableItemType
{
	None,
	Coins,
	Energy
}
