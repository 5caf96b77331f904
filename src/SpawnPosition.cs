/// <summary>
/// Five values; a default-initialized one reads as None, the first.
/// </summary>
public enum SpawnPosition
{
	None,
	Top,
	Bottom,
	Left,
	Right
}
