/// <summary>
/// Bread kinds; Normal is the default, zero value.
/// </summary>
public enum BreadType
{
	Normal,
	Chocolate,
	Jelly
}
