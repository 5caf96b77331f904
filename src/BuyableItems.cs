/// <summary>
/// Names two purchasable items; UnlockAwards is the default value.
/// </summary>
public enum BuyableItems
{
	UnlockAwards,
	MiraclePills20
}
