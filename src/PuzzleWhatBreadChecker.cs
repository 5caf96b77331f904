/*
 * Full-board checker: every cell is tried as the middle of a horizontal, a vertical and two
 * diagonal triples, so one cell can count up to four times per scan. Each hit adds 1 to the count
 * and, when a mission system exists, to the mission for that direction.
 */
using UnityEngine;

public class PuzzleWhatBreadChecker : PuzzleChecker
{
	/// <summary>
	/// Lowers every cell's near-pair countdown by one, so a mark set during a scan expires after
	/// two more scans unless renewed.
	/// </summary>
	public void ClearNearPair()
	{
		for(int x=0; x<canvas.puzzleColumn.Length; x++)
		{
			for(int y=0; y<canvas.puzzleColumn[x].puzzleTile.Length; y++)
			{
				canvas.puzzleColumn[x].puzzleTile[y].HasNearPairReset();
			}
		}
	}
	
	public override int FindCombinations ()
	{
		// This is required to work properly
		// You need to call this before FindCombinations
		ClearNearPair();
		
		int found = 0;
		
		// Horizontal
		for(int x=0; x<canvas.puzzleColumn.Length; x++)
		{
			for(int y=0; y<canvas.puzzleColumn[x].puzzleTile.Length; y++)
			{
				if(CheckCombination(x, y, new int[,]{{-1, 0}, {0, 0}, {1, 0}}))
				{
					if(canvas.missionSystem!=null) canvas.missionSystem.GenericScoreUpdate(MissionType.HorizontalMatch, 1);
					found += 1;
				}
				
				if(CheckCombination(x, y, new int[,]{{0, 1}, {0, 0}, {0,-1}}))
				{
					if(canvas.missionSystem!=null) canvas.missionSystem.GenericScoreUpdate(MissionType.VerticalMatch, 1);
					found += 1;
				}
				
				// Diagonal 1
				if(CheckCombination(x, y, new int[,]{{-1, 1}, {0, 0}, {1,-1}}))
				{
					if(canvas.missionSystem!=null) canvas.missionSystem.GenericScoreUpdate(MissionType.DiagonalMatch, 1);
					found += 1;
				}
				
				// Diagonal 2
				if(CheckCombination(x, y, new int[,]{{-1,-1}, {0, 0}, {1, 1}}))
				{
					if(canvas.missionSystem!=null) canvas.missionSystem.GenericScoreUpdate(MissionType.DiagonalMatch, 1);
					found += 1;
				}
			}
		}
		
		return found;
	}
}
