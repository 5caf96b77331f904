/*
 * Checks only horizontal triples, centred on each column at the single row index given by
 * gravityVertical.
 */
using UnityEngine;

public class PuzzleStraightsChecker : PuzzleChecker
{
	public PuzzlerEngine engine;
	
	public override int FindCombinations ()
	{
		int found = 0;
		
		int v = engine.puzzleCanvas.gravityVertical;
		
		// Horizontal
		for(int x=0; x<canvas.puzzleColumn.Length; x++)
		{
			if(CheckCombination(x, v, new int[,]{{-1, 0}, {0, 0}, {1, 0}}))
				found += 1;
		}
		
		return found;
	}
}
