/*
 * Base class for match-three checkers. A subclass's FindCombinations scans the canvas grid by
 * calling CheckCombination with three cell offsets. CheckCombination both tests a triple and, on
 * success, destroys its three tiles at once, then applies the side effects: push-counter popup,
 * special bonus, jelly and chocolate mission counts, and particle trails. Cells flagged dontCheck
 * either veto a triple or hold it back as a near pair. CheckPuzzle runs the scan, then resets the
 * combo and saves when nothing matched, or adds combo and score when something did.
 */
using UnityEngine;

public abstract class PuzzleChecker : MonoBehaviour
{
	public PuzzleCanvas canvas;
	
	/// <summary>
	/// Id of the last triple that passed every check; each later match in the same scan overwrites
	/// it.
	/// </summary>
	private int tileId;
	
	// Find how many combinations were found
	public abstract int FindCombinations();
	
	public Vector3 popupPosition = Vector3.zero;
	
	/// <summary>
	/// Each row of combinations is a (dx, dy) offset added to (x, y), and at least three rows are
	/// read. For example, {{-1,0},{0,0},{1,0}} at x = 0 gives x - 1 = -1, so a horizontal triple is
	/// never centred on the first column. True means the triple has already been destroyed. False
	/// means nothing was removed, though near-pair marks may have been set.
	/// </summary>
	public virtual bool CheckCombination(int x, int y, int[,] combinations)
	{
		// No triple matches while the canvas reports a special as activated.
		if(canvas.IsSpecialActivated()) return false;
		
		if(x + combinations[0,0] < 0) return false;
		if(x + combinations[1,0] < 0) return false;
		if(x + combinations[2,0] < 0) return false;
		
		if(y + combinations[0,1] < 0) return false;
		if(y + combinations[1,1] < 0) return false;
		if(y + combinations[2,1] < 0) return false;
		
		// The column index is bounded before the row checks below index puzzleColumn with it.
		if(x + combinations[0,0] >= canvas.puzzleColumn.Length) return false;
		if(x + combinations[1,0] >= canvas.puzzleColumn.Length) return false;
		if(x + combinations[2,0] >= canvas.puzzleColumn.Length) return false;
		
		// The row limit comes from each cell's own column, so columns may differ in height.
		if(y + combinations[0,1] >= canvas.puzzleColumn[x + combinations[0,0]].puzzleTile.Length) return false;
		if(y + combinations[1,1] >= canvas.puzzleColumn[x + combinations[1,0]].puzzleTile.Length) return false;
		if(y + combinations[2,1] >= canvas.puzzleColumn[x + combinations[2,0]].puzzleTile.Length) return false;
		
		// A missing tile or a tile with no value never matches.
		if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]] == null) return false;
		if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue == null) return false;
		
		if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]] == null) return false;
		if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue == null) return false;
		
		if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]] == null) return false;
		if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue == null) return false;
		
		if (canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.tileId == canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.tileId &&
		canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.tileId == canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.tileId)
		{
			bool nearPair = false;
			
			int nearCount = 0;
			
			// If 3 in a row (but only two 2 pushed)
			if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].dontCheck)
				nearCount++;
			if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].dontCheck)
				nearCount++;
			if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].dontCheck)
				nearCount++;
			
			// If (3) in a row and 2 pushed
			if(nearCount>1)
				return false;
			
			// Reached only with at most one dontCheck cell; two or three such cells reject the
			// triple without marking anything. Chocolate or cantDestroy tiles also stop it here.
			if(!canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.IsDestructable())
				return false;
			
			if(!canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.IsDestructable())
				return false;
			
			if(!canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.IsDestructable())
				return false;
			
			// 2 Nears will stay next move instead of popping
			if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].dontCheck)
			{
				// With exactly one dontCheck cell, that tile gets its near-pair mark and particle,
				// and the method returns false below.
				canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].HasNearPairParticle();
				
				nearPair = true;
			}
			if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].dontCheck)
			{
				canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].HasNearPairParticle();
				
				nearPair = true;
			}
			if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].dontCheck)
			{
				canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].HasNearPairParticle();
				
				nearPair = true;
			}
			// Outside a running combo, all three cells get a near-pair mark, including triples
			// that go on to be destroyed.
			if(canvas.runningCombo == 0)
			{
				canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].HasNearPair();
				canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].HasNearPair();
				canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].HasNearPair();
			}
			
			if(nearPair)
				return false;
			
			if(!canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.IsDestructable())
				return false;
			
			if(!canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.IsDestructable())
				return false;
			
			if(!canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.IsDestructable())
				return false;
			
			tileId = canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.tileId;
			
			// Check to see if Push Counter
			if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.IsPushCounter() &&
				canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.IsPushCounter() &&
				canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.IsPushCounter())
			{
				// The next combo popup is flagged only when all three tiles show a push counter.
				canvas.engine.comboPopupSystem.NextIsPushCounter();
			}
			
			try
			{
				// A NullReferenceException here is swallowed, so the per-column destroy below
				// still runs for any cell not yet flagged tileDestroyed.
				canvas.DestroyTile(
					canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.gameObject,
					canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.gameObject,
					canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.gameObject);
			}
			catch(System.NullReferenceException)
			{
			}
			
			// The cells are read again after destruction, so their tileValue references must still
			// be present here and in the steps below.
			if(!canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.tileDestroyed)
			{
				canvas.puzzleColumn[x + combinations[0,0]].DestroyTile(y + combinations[0, 1]);
			}
			
			if(!canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.tileDestroyed)
			{
				canvas.puzzleColumn[x + combinations[1,0]].DestroyTile(y + combinations[1, 1]);
			}
			
			if(!canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.tileDestroyed)
			{
				canvas.puzzleColumn[x + combinations[2,0]].DestroyTile(y + combinations[2, 1]);
			}
			
			if( canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.GetSpecial() ||
				canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.GetSpecial() ||
				canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.GetSpecial() )
			{
				// The bonus applies when the countdown is at least 1 or exactly -999, or when the
				// game is VS.
				if(canvas.GetCountDownTillSpecialDestroy() >= 1 || canvas.engine.GetGameType() == PuzzleGameType.VS || canvas.GetCountDownTillSpecialDestroy() == -999)
				{
					// When several of the three are special, the last one in offset order is
					// passed on.
					PuzzleTile t = null;
					
					if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.GetSpecial())
					{
						t = canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]];
					}
					
					if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.GetSpecial())
					{
						t = canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]];
					}
					
					if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.GetSpecial())
					{
						t = canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]];
					}
					
					canvas.MatchedSpecial(t);
					
					ParticleLibrary.CreateParticle("Special Bread Collect", t.tileValue.transform.gameObject);
							
					ParticleLibrary.CreatePopupText(t.tileValue.transform.position, "Special\n\n");
				}
			}
			
			// Check Jelly
			if(canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.IsBreadType(BreadType.Jelly))
				canvas.missionSystem.GenericScoreUpdate(MissionType.Jelly, 1);
			if(canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.IsBreadType(BreadType.Jelly))
				canvas.missionSystem.GenericScoreUpdate(MissionType.Jelly, 1);
			if(canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.IsBreadType(BreadType.Jelly))
				canvas.missionSystem.GenericScoreUpdate(MissionType.Jelly, 1);
			
			// Remove neighbour Chocolate
			RemoveChocolate(x + combinations[0,0], y + combinations[0,1]);
			// A chocolate cell next to two matched tiles turns Normal on the first call, so it
			// counts once.
			RemoveChocolate(x + combinations[1,0], y + combinations[1,1]);
			RemoveChocolate(x + combinations[2,0], y + combinations[2,1]);
			
			// Move Particle
			canvas.puzzleColumn[x + combinations[0,0]].puzzleTile[y + combinations[0,1]].tileValue.SetMoveParticleTrail(true, 0.1f);
			canvas.puzzleColumn[x + combinations[1,0]].puzzleTile[y + combinations[1,1]].tileValue.SetMoveParticleTrail(true, 0.1f);
			canvas.puzzleColumn[x + combinations[2,0]].puzzleTile[y + combinations[2,1]].tileValue.SetMoveParticleTrail(true, 0.1f);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Tries the four orthogonal neighbours of (x, y) in order: right, left, next row, previous
	/// row. Each chocolate neighbour turns Normal and adds 1 to the chocolate mission. Each
	/// neighbour has its own handlers, so an out-of-range index at the grid edge or a null tile,
	/// value or mission system skips only that neighbour. With a null mission system the chocolate
	/// is still removed.
	/// </summary>
	public void RemoveChocolate(int x, int y)
	{
		try
		{
			try
			{
				if(canvas.puzzleColumn[x+1].puzzleTile[y].tileValue.DestroyChocolate())
				{
					canvas.missionSystem.GenericScoreUpdate(MissionType.Chocolate, 1);
				}
			}
			catch(System.IndexOutOfRangeException){}
		}
		catch(System.NullReferenceException){}
		
		try
		{
			try
			{
				if(canvas.puzzleColumn[x-1].puzzleTile[y].tileValue.DestroyChocolate())
				{
					canvas.missionSystem.GenericScoreUpdate(MissionType.Chocolate, 1);
				}
			}
			catch(System.IndexOutOfRangeException){}
		}
		catch(System.NullReferenceException){}
		
		try
		{
			try
			{
				if(canvas.puzzleColumn[x].puzzleTile[y+1].tileValue.DestroyChocolate())
				{
					canvas.missionSystem.GenericScoreUpdate(MissionType.Chocolate, 1);
				}
			}
			catch(System.IndexOutOfRangeException){}
		}
		catch(System.NullReferenceException){}
		
		try
		{
			try
			{
				if(canvas.puzzleColumn[x].puzzleTile[y-1].tileValue.DestroyChocolate())
				{
					canvas.missionSystem.GenericScoreUpdate(MissionType.Chocolate, 1);
				}
			}
			catch(System.IndexOutOfRangeException){}
		}
		catch(System.NullReferenceException){}
	}
	
	/// <summary>
	/// Keeps its old value when a scan finds nothing.
	/// </summary>
	public int ReturnTileId()
	{
		return tileId;
	}
	
	/// <summary>
	/// Maps the match count of one scan to a score value: 1 gives 3, 2 gives 8, 3 gives 20, and
	/// anything else (0, negatives, 4 or more) gives 30.
	/// </summary>
	public virtual int GetScoreValue(int combinations)
	{
		switch(combinations)
		{
			case 1:
				return 3;
			case 2:
				return 8;
			case 3:
				return 20;
			default:
				return 30;
		}
	}
	
	// This function will be ran when a piece has been dropped.
	public virtual bool CheckPuzzle()
	{
		// The matched tiles are already destroyed by the time this count returns.
		int combinationsFound;
		combinationsFound = FindCombinations();
		
		if(combinationsFound <= 0)
		{
			// A scan with no match ends the chain; this is the only path in the method that saves.
			canvas.ResetCombo();
			
			canvas.puzzleSaveSystem.SaveGame();

			return false;
		}
		
		canvas.AddCombo();
		
		canvas.AddScore(combinationsFound, GetScoreValue(combinationsFound));
		
		return true;
	}
}
