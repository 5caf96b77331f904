/// <summary>
/// The modes a puzzle round can run in, starting with None.
/// </summary>
public enum PuzzleGameType
{
	None,
	Endless,
	EndlessLift,
	Mission,
	Time,
	Timed,
	Tutorial,
	VS
}
