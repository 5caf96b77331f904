/// <summary>
/// Mission goal kinds; MissionSystem matches progress updates and current-mission queries against
/// these values.
/// </summary>
public enum MissionType
{
	Score,
	Sell,
	SellMany,
	RunningCombo,
	Combination,
	CloseCall,
	AutoBread,
	Chocolate,
	Jelly,
	UseSpecial,
	HorizontalMatch,
	VerticalMatch,
	DiagonalMatch
}
