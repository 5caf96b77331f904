/*
 * Drives difficulty from a progress counter advanced by AdvanceLevelProgress. The steps at
 * progress 2, 5, 8 and so on each add a speed level. Once the speed level reaches 10 below bread
 * level 2, the next step raises the bread level, sets speed to 0 and restarts progress. From bread
 * level 2 on, only speed keeps rising.
 */
using UnityEngine;

public class EngineDifficultySystem : MonoBehaviour
{
    public PuzzlerEngine engine;
    private int levelProgress;
	#region Breakup functions
	private void AdvanceBreadLevel()
	{
		engine.SetSpeed(0);		//To let bread take over
		engine.AddLevel();
		levelProgress = 0;
	}
	
	private void AdvanceSpeedLevel()
	{
		engine.AddSpeed();
	}
	
	private bool GameOnHighestBreadLevel()
	{
		return engine.level >= 2;
	}
	#endregion
	public int GetSpeedProgressionGap()
	{
		return 2;
	}

	public int GetNextBreadSpeedQuota()
	{
		return 10;
	}
	public void AdvanceLevelProgressDefaultCheck()
	{
		int spdGap = GetSpeedProgressionGap();
		
		if (GameOnHighestBreadLevel())
		{
			if (levelProgress % (GetSpeedProgressionGap() + 1) == GetSpeedProgressionGap())
			{
				AdvanceSpeedLevel();
			}
			return;
		}
		
		// The quota check comes before the speed check, so a step that meets the quota changes the
		// bread level instead of the speed.
		if (engine.speedLevel >= GetNextBreadSpeedQuota())
		{
			AdvanceBreadLevel();
			return;
		}
		
		if (levelProgress % (GetSpeedProgressionGap() + 1) == GetSpeedProgressionGap())
		{
			AdvanceSpeedLevel();
		}
	}
	public void AdvanceLevelProgress()
	{
		levelProgress++;
		AdvanceLevelProgressDefaultCheck();
	}
}
