/// <summary>
/// Serializable stats for a puzzle player; the only stat is the number of moves used.
/// </summary>
[System.Serializable]
public class PuzzlePlayerStats {
	public int movesUsed;
}
