/*
 * Tracks each achievement's progress and unlocked state, and saves both in PlayerPrefs under keys
 * built from the achievement's integer value. A static array holds one instance per slot. InitAll
 * fills it once, and most static accessors call it first through the hasInit flag. All progress
 * goes through SetCurrentValue, which stores the value, unlocks the achievement once the value
 * reaches its quota, and saves. Achievements are grouped in fives: the first of each group always
 * advances, and each later one advances only when the one before it is unlocked, unless the caller
 * forces it.
 */
using UnityEngine;

public class AchievementsP
{
	/// <summary>
	/// Number of slots that InitAll fills (ids 0 to 35); the static loops stop here, not at the
	/// array length of 60.
	/// </summary>
	public const int ACHIEVEMENTS_UNLOCK = 36;
	public static bool hasInit = false;	
	private static AchievementsP[] achievements = new AchievementsP[60];
	
	private bool unlocked = false;
	private AchievementP achievement;
	private int currentValue = 0;
	private bool isNew = true;
	private int quotaValue = 1;
	
	/// <summary>
	/// The saved progress is loaded through SetCurrentValue, so a stored value at or above the
	/// quota unlocks the achievement again and sets isNew. The Seen check must come after that
	/// step, or an achievement the player has already seen would show as new again.
	/// </summary>
	public AchievementsP(AchievementP achievement, int quotaValue){    
		this.achievement = achievement;
		this.quotaValue = quotaValue;

		if(PlayerPrefs.HasKey("Achievement_"+(int)achievement)){
			this.SetCurrentValue(PlayerPrefs.GetInt("Achievement_"+(int)achievement));
		}
		
		if(PlayerPrefs.HasKey("Achievement_"+(int)achievement+"_Seen")){
			this.isNew = false;
		}
	}
	
	public bool IsNew(){
		return isNew;
	}	
	public bool IsUnlocked(){
		return unlocked;
	}
	public void Unlock()
	{
		// Returning early keeps repeated calls from setting isNew again on an achievement that is
		// already unlocked.
		if(this.unlocked) return;
		this.unlocked = true;
		this.isNew = true;
	}
	public int GetQuota()
	{
		return this.quotaValue;
	}
	public int GetCurrentValue()
	{
		return currentValue;
	}
	
	// STATIC METHODS 
	
	public static void ClearAllNew()
	{
		if( !hasInit ) InitAll();
		// RemoveNew skips achievements that are still locked, so only unlocked ones are marked as
		// seen.
		for(int i=0; i<ACHIEVEMENTS_UNLOCK; i++) GetAchievement((AchievementP)i).RemoveNew();
	}		
	public static void ForceUnlockAll()
	{
		if( !hasInit ) InitAll();
		for(int i=0; i<ACHIEVEMENTS_UNLOCK; i++) GetAchievement((AchievementP)i).ForceUnlock();
	}
	public static int GetUnlockCount()
	{
		if( !hasInit ) InitAll();
		int c = 0;
		for(int i=0; i<ACHIEVEMENTS_UNLOCK; i++) 
		if( GetAchievement((AchievementP)i).IsUnlocked() ) c++;
		return c;
	}
	public static void ResetAchievement(AchievementP achievement)
	{
		// Calls InitAll through GetAchievement when needed, then clears the value and the unlocked
		// flag. The saved Seen flag stays in place.
		AchievementsP.GetAchievement(achievement).ResetAchievement();
	}
	public void ResetAchievement()
	{
		SetCurrentValue(0);
		this.unlocked = false;
	}
	public static void AddToAchievement(int addValue, AchievementP achievement, bool force)
	{
		int id = (int)achievement;
		// An id divisible by 5 starts a group and always advances. For example, id 7 advances only
		// if id 6 is unlocked. The misc entries follow the same rule: id 31 waits on id 30.
		if(id%5 == 0 || force)
		{
			GetAchievement(achievement).AddValue(addValue);
		}
		else
		{
			AchievementP prevTask = (AchievementP)(id-1);
			if (AchievementsP.GetAchievement(prevTask).IsUnlocked()) AchievementsP.GetAchievement(achievement).AddValue(addValue);
		}
	}

	public static void SetToAchievement(int setValue, AchievementP achievement, bool force)
	{
		int id = (int)achievement;
		if(id%5 == 0 || force)
		{
			GetAchievement(achievement).SetCurrentValue(setValue);
		}
		else
		{
			AchievementP prevTask = (AchievementP)(id-1);
			if (AchievementsP.GetAchievement(prevTask).IsUnlocked()) AchievementsP.GetAchievement(achievement).SetCurrentValue(setValue);
		}
	}
	public static void AddToAchievement(AchievementP achievement)
	{
		AddToAchievement(1, achievement, false);
	}
	
	public static AchievementsP GetAchievement(AchievementP achievement)
	{
		if( !hasInit ) InitAll();
		// No bounds or null check here: an id with no created entry returns null.
		return achievements[(int)achievement];
	}

	public static void CreateAchievement(AchievementP achievement, int quota)
	{
		// Does not set hasInit, so entries made here before InitAll are replaced once InitAll
		// runs.
		achievements[(int)achievement] = new AchievementsP(achievement, quota);
	}

	public static void InitAll()
	{
		// Setting hasInit first makes any later call return at once, so each slot is created only
		// once per run.
		if(AchievementsP.hasInit) return;
		
		AchievementsP.hasInit = true;
		
		CreateAchievement(AchievementP.GAME1_SCORE_100_POINTS, 100);//0
		CreateAchievement(AchievementP.GAME1_BASH_200_EELS, 200);
		CreateAchievement(AchievementP.GAME1_BASH_MEGA_EEL_50_TIMES_IN_1_GAME, 50);
		CreateAchievement(AchievementP.GAME1_OPEN_25_CHESTS, 25);
		CreateAchievement(AchievementP.GAME1_HIT_100_EELS_IN_1_GAME, 100);
		CreateAchievement(AchievementP.GAME2_SCORE_100_POINTS, 100);//5
		CreateAchievement(AchievementP.GAME2_AVOID_50_ROCKS, 50);
		CreateAchievement(AchievementP.GAME2_AVOID_25_BIRDS_IN_1_GAME, 25);
		CreateAchievement(AchievementP.GAME2_CLIMB_FOR_1_00_WITHOUT_STOPPING, 60);
		CreateAchievement(AchievementP.GAME2_COLLECT_100_PEANUTS_IN_1_GAME, 100);
		CreateAchievement(AchievementP.GAME3_SCORE_100_POINTS, 100);//10
		CreateAchievement(AchievementP.GAME3_SLASH_200_SWORDS, 200);
		CreateAchievement(AchievementP.GAME3_OPEN_5_CHESTS_IN_1_GAME, 5);
		CreateAchievement(AchievementP.GAME3_AVOID_100_MASKS, 100);
		CreateAchievement(AchievementP.GAME3_SLASH_INIGOS_SWORD_100_TIMES_IN_1_GAME, 100);
		CreateAchievement(AchievementP.GAME4_SCORE_100_POINTS, 100);
		CreateAchievement(AchievementP.GAME4_DODGE_50_PUNCHES, 50);
		CreateAchievement(AchievementP.GAME4_CHOKES_50_ON_FEZZIK_IN_1_GAME, 50);
		CreateAchievement(AchievementP.GAME4_HUG_FEZZIK_50_TIMES, 50);
		CreateAchievement(AchievementP.GAME4_PERFORM_10_ROLLS_IN_1_GAME, 10);
		CreateAchievement(AchievementP.GAME5_SCORE_100_POINTS, 100);
		CreateAchievement(AchievementP.GAME5_SWAP_200_CUPS, 200);
		CreateAchievement(AchievementP.GAME5_SWAP_50_CUPS_IN_ONE_GAME, 50);
		CreateAchievement(AchievementP.GAME5_BATTLE_OF_WITS_10_WITH_A_SCORE_OF_150, 150);
		CreateAchievement(AchievementP.GAME5_SWAP_100_CUPS_IN_ONE_GAME, 100);
		CreateAchievement(AchievementP.GAME6_SCORE_100_POINTS, 100);
		CreateAchievement(AchievementP.GAME6_AVOID_100_FIRES, 100);
		CreateAchievement(AchievementP.GAME6_JUMP_25_LIGHTNING_SANDS_IN_ONE_GAME, 25);
		CreateAchievement(AchievementP.GAME6_SLAY_100_ROUS_, 100);
		CreateAchievement(AchievementP.GAME6_SURVIVE_2_00_IN_THE_FIRE_SWAMP, 120);
		CreateAchievement(AchievementP.MISC_POST_A_REVIEW, 1);
		CreateAchievement(AchievementP.MISC_POKE_MAX_IN_FACE, 1);
		CreateAchievement(AchievementP.MISC_USE_1_MIRACLE_PILL, 1);
		CreateAchievement(AchievementP.MISC_LIKE_US_ON_FACEBOOK, 1);
		CreateAchievement(AchievementP.MISC_VISIT_MIRACLE_MAX, 1);
		CreateAchievement(AchievementP.MISC_FOLLOW_US_ON_TWITTER, 1);
	}

	public void RemoveNew()
	{
		if(!unlocked) return;
		if(!isNew) return;
		this.isNew = false;
		PlayerPrefs.SetInt("Achievement_"+(int)achievement+"_Seen", 1);
		PlayerPrefs.Save();	
	}
	
	public void SetCurrentValue(int value){
		this.currentValue = value;
		// The achievement unlocks once the value reaches the quota. With a quota of 100, a value
		// of 100 unlocks it and 99 does not. The value is saved whether or not it unlocks.
		if(this.quotaValue <= this.currentValue){
			Debug.Log("Achievement:"+(int)achievement + "("+ currentValue +" "+quotaValue + ")" );


			this.Unlock();
		}
		
		PlayerPrefs.SetInt("Achievement_"+(int)achievement, currentValue);
		PlayerPrefs.Save();
	}
	public void AddValue(){
		this.AddValue(1);
	}
	public void AddValue(int value){
		// With a value of 99 and a quota of 100, adding 1 reaches the quota and unlocks the
		// achievement.
		this.SetCurrentValue(currentValue + value);
	}
	public void ForceUnlock(){
		// Setting the value to exactly the quota passes the check in SetCurrentValue, so the
		// achievement unlocks and is saved as complete.
		this.SetCurrentValue(this.quotaValue);
	}
}
