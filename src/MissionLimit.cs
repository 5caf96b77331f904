/// <summary>
/// Kinds of mission limit; Time is the only value defined.
/// </summary>
public enum MissionLimit
{
	Time
}
