/*
 * One grid cell that holds the current tile value and, in each Update, pushes display state onto
 * it. That state covers push-counter visibility from the near-pair countdown, darkening for
 * dontCheck, destroyed or full-column cells, and a shadow switched by game type and visuals
 * setting. Checkers start the countdown with HasNearPair and lower it with HasNearPairReset.
 */
using UnityEngine;

public class PuzzleTile : MonoBehaviour 
{
	public PuzzleTileValue tileValue;
	
	public bool dontCheck; // Do not check Matching combinations (2 pushed on one turn)
	/// <summary>
	/// Set to 2 by HasNearPair and lowered by 1 per HasNearPairReset, never below 0: two resets
	/// take it from 2 to 0.
	/// </summary>
	private int hasNearPair; // No. updates left till still Has pair
	
	public Color darkColor = Color.gray;
	
	public float speed = 10;
	
	public bool destroyed; // destroyed, used to determine red glow
	public bool dontUpdate;
	
	// Objective
	public int tileId;
	
	public PuzzleColumn tileColumn;
	
	public PuzzleTileSprite tileSprite;
	
	public bool noShadow;
	
	public bool IsNearPair()
	{
		// The near pair is hidden once the game has ended, while a popup is visible, or during a
		// running combo.
		if(tileColumn.engine.HasEnded() || tileColumn.engine.comboPopupSystem.IsPopupVisible(false) || tileColumn.engine.puzzleCanvas.runningCombo>0)
			return false;
		
		if(hasNearPair>0) return true;
		
		return false;
	}
	
	public void HasNearPair()
	{
		hasNearPair = 2;
	}
	
	public void HasNearPairParticle()
	{
		// The particle spawns only when the count had run out, so renewing an active mark adds no
		// second particle.
		if(hasNearPair<=0)
			ParticleLibrary.CreateParticle("Near Bread", gameObject);
		
		HasNearPair();
	}
	
	public void HasNearPairReset()
	{
		if(hasNearPair>0)
			hasNearPair--;
	}
	
	
	public void TouchGlow(int offset)
	{
		if(tileValue!=null)
			tileValue.TouchGlow(offset);
	}
	
	public void SetHighlight(bool val)
	{
		if(tileValue!=null)
			tileValue.SetHighlight(val);
	}
	
	public void Update ()
	{
		if(tileValue==null)
			return;
		
		if(dontUpdate)
			return;
		
		if(!tileColumn.engine.puzzleCanvas.ghostingObject.gameObject.activeInHierarchy)
			SetHighlight(false);
		
		tileValue.ShowCounter(IsNearPair());
		
		// A destroyed cell is darkened toward overbright yellow; otherwise dontCheck cells and
		// full non-stack columns move toward grey.
		if(destroyed)
			tileValue.DarkenColor(dontCheck || destroyed, new Color(1, 1, 0.1f) * 4, speed);
		else
			tileValue.DarkenColor(dontCheck || (!tileColumn.isStack && tileColumn.IsFull()), new Color(0.4f, 0.4f, 0.4f), speed);
		
		if(noShadow)
        {
            if(tileValue.shadowObject.activeInHierarchy)
                tileValue.shadowObject.SetActive(false);
        }
        else if(tileColumn.engine.GetGameType() != PuzzleGameType.VS)
        {
            if(GameSettings.GetVisuals()>0)
            {
				if(!tileValue.shadowObject.activeInHierarchy)
					tileValue.shadowObject.SetActive(true);
				
                // Resetting rotation each frame keeps the shadow world-aligned.
                tileValue.shadowObject.transform.rotation = Quaternion.identity;
            }
            else
            {
                if(tileValue.shadowObject.activeInHierarchy)
                    tileValue.shadowObject.SetActive(false);
            }
        }
        else
        {
            if(tileValue.shadowObject.activeInHierarchy)
                tileValue.shadowObject.SetActive(false);
        }
		
		if(tileColumn.engine.puzzleCanvas.missionSystem != null)
		{
			int sellId = tileColumn.engine.puzzleCanvas.missionSystem.GetSellBreadID();
			
			if(tileColumn.engine.puzzleCanvas.missionSystem.IsMissionsComplete())
			{
				return;
			}
		}
	}
}
