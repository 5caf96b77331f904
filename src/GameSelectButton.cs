/*
 * Runs the game selection screen. It reads the selected index from a GuiSlideable and, when that
 * index changes, shows the game's title, its mission stars and the progress on its next mission.
 * Game id owns achievements id*5 to id*5+4. A press plays a shrink-and-release animation, and only
 * when that ends does it load the game's scene. A FixedUpdate step also refreshes the total
 * unlocked count each physics step.
 */
using UnityEngine;
using System.Collections;
 
public class GameSelectButton : MonoBehaviour {

	public TextMesh gameTitleText;
	public TextMesh gameHighscoreText;
	public TextMesh missionDescriptionText;
	public TextMesh missionProgressText;
	public Transform missionArrow;
	public Transform[] missionStarsEmpty;
	public Transform[] missionStarsFull;
 
	public TextMesh starCountText;
	public TextMesh pillCountText;

	public GuiSlideable gameNavigation;
	
	public string[] gameTitle;
	public string[] gameTask;
	
	public GameObject[] gameNew;
	public GameObject[] gamePane;

	public bool[] isUnlocked;
	public bool[] isNewGame;

	private Vector3 originalScale;
	private Vector3 originalPos;
	
	private int lastId = -1;
	
	private void Awake()
	{
		originalScale = transform.localScale;
		originalPos = transform.localPosition;
	}
	
	void OnMouseDown()
	{
		// A scale that differs from the original means the press animation is still running, so
		// new clicks are ignored until it ends.
		if(originalScale != transform.localScale) return;
		StopCoroutine("ClickStart");
		StartCoroutine("ClickStart");
	}
	
	IEnumerator ClickStart()
	{
		// The button jumps to 85% scale and 0.5 units lower, then eases back. Once the scale is
		// within 0.05 of the original, it snaps to the exact values and calls Interact, so the
		// scene loads only after the animation finishes.
		transform.localScale = originalScale*0.85f;
		transform.localPosition = originalPos + (Vector3.down*0.5f);
		while(Vector3.Distance(transform.localScale, originalScale) > 0.05f)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, originalScale, Time.deltaTime*9f);
			transform.localPosition = Vector3.Lerp(transform.localPosition, originalPos, Time.deltaTime*12f);
			yield return new WaitForEndOfFrame();
		}
		transform.localScale = originalScale;
		transform.localPosition = originalPos;
		this.Interact();
	}
	
	private void Interact()
	{
		int id = gameNavigation.GetSelectedId();
		if(!isUnlocked[id]) return;
		// Scene indices are offset by 2. For example, game 0 loads scene 2 and game 5 loads scene
		// 7. Locked games do nothing.
		LoadingScreen.LoadScene(id+2);
	}

	/// <summary>
	/// Gives display text for the thirty game missions (ids 0 to 29). Misc and any other ids fall
	/// through to an empty string.
	/// </summary>
	public static string GetTaskText(AchievementP achievement){
		switch(achievement)
		{
		case AchievementP.GAME1_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME1_BASH_200_EELS: return "Bash 200 eels";
		case AchievementP.GAME1_BASH_MEGA_EEL_50_TIMES_IN_1_GAME: return "Bash mega eel 50 times in 1 game";
		case AchievementP.GAME1_OPEN_25_CHESTS: return "Open 25 Chests";
		case AchievementP.GAME1_HIT_100_EELS_IN_1_GAME: return "Hit 100 eels in 1 game";
		case AchievementP.GAME2_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME2_AVOID_50_ROCKS: return "Avoid 50 rocks";
		case AchievementP.GAME2_AVOID_25_BIRDS_IN_1_GAME: return "Avoid 25 birds in 1 game";
		case AchievementP.GAME2_CLIMB_FOR_1_00_WITHOUT_STOPPING: return "Climb for 1:00 without stopping";
		case AchievementP.GAME2_COLLECT_100_PEANUTS_IN_1_GAME: return "Collect 100 peanuts in 1 game";
		case AchievementP.GAME3_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME3_SLASH_200_SWORDS: return "Slash 200 swords";
		case AchievementP.GAME3_OPEN_5_CHESTS_IN_1_GAME: return "Open 5 chests in 1 game";
		case AchievementP.GAME3_AVOID_100_MASKS: return "Avoid 100 masks";
		case AchievementP.GAME3_SLASH_INIGOS_SWORD_100_TIMES_IN_1_GAME: return "Slash Inigo’s sword 100 times in 1 game";
		case AchievementP.GAME4_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME4_DODGE_50_PUNCHES: return "Dodge 50 punches";
		case AchievementP.GAME4_CHOKES_50_ON_FEZZIK_IN_1_GAME: return "50 chokes on Fezzik in 1 game";
		case AchievementP.GAME4_HUG_FEZZIK_50_TIMES: return "“Hug” Fezzik 50 times";
		case AchievementP.GAME4_PERFORM_10_ROLLS_IN_1_GAME: return "Perform 10 rolls in 1 game";
		case AchievementP.GAME5_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME5_SWAP_200_CUPS: return "Swap 200 Cups";
		case AchievementP.GAME5_SWAP_50_CUPS_IN_ONE_GAME: return "Swap 50 cups in one game";
		case AchievementP.GAME5_BATTLE_OF_WITS_10_WITH_A_SCORE_OF_150: return "10 Battle of Wits with a score of 150";
		case AchievementP.GAME5_SWAP_100_CUPS_IN_ONE_GAME: return "Swap 100 cups in one game";
		case AchievementP.GAME6_SCORE_100_POINTS: return "Score 100 points";
		case AchievementP.GAME6_AVOID_100_FIRES: return "Avoid 100 Fires";
		case AchievementP.GAME6_JUMP_25_LIGHTNING_SANDS_IN_ONE_GAME: return "Jump 25 lightning sands in one game";
		case AchievementP.GAME6_SLAY_100_ROUS_: return "Slay 100 ROUS ";
		case AchievementP.GAME6_SURVIVE_2_00_IN_THE_FIRE_SWAMP: return "Survive 2:00 in the Fire Swamp";

			default: return string.Empty;
		}
		
	}
	
	private void OnEnable()
	{
		// Expects at least six entries in gameNew and isNewGame.
		for(int i=0;i<6;i++) gameNew[i].SetActive(isNewGame[i]);
	}
	
	private void FixedUpdate()
	{
		int i=AchievementsP.GetUnlockCount();
		
		// Shows the unlocked count from AchievementsP against a fixed total of 30.
		starCountText.text = i+"/"+30;
	}
	
	private void Update ()
	{
		int id = gameNavigation.GetSelectedId();
		// The display is rebuilt only when the selection changes.
		if(lastId == id) return;
		
		int i=0;
 
		// i is still 0 at this point, so the highscore text always shows 0.
		gameHighscoreText.text = i.ToString();
		
		int missionProgress = 0;
		
		AchievementsP currentAchievement = AchievementsP.GetAchievement((AchievementP)(id*5));	
		AchievementP achievement = (AchievementP)(id*5 + missionProgress);
		missionProgress = 0;
		// Finds the first locked mission in this game's group of five. missionProgress ends as the
		// number of unlocked missions before it, or 5 if all are unlocked. For example, if
		// missions 0 and 1 are unlocked and mission 2 is locked, it ends at 2 and achievement is
		// id*5+2.
		for(missionProgress = 0;missionProgress<5;missionProgress++)
		{
			achievement = (AchievementP)(id*5 + missionProgress);
			currentAchievement = AchievementsP.GetAchievement(achievement);
			if(!currentAchievement.IsUnlocked()) break;
		}
 
		for(i=0; i < 5; i++)
		{
			// With missionProgress 2, stars 0 and 1 show full and stars 2 to 4 show empty.
			bool show = (i < missionProgress);
			missionStarsFull[i].gameObject.SetActive(show);
			missionStarsEmpty[i].gameObject.SetActive(!show);
		}
		
		if( missionProgress < 5 )
		{
			missionDescriptionText.text = GetTaskText(achievement);
			missionProgressText.text = currentAchievement.GetCurrentValue()+"/"+currentAchievement.GetQuota();
			Vector3 p = missionArrow.position;
			// Moves the arrow horizontally to the star of the current mission.
			p.x = missionStarsFull[missionProgress].position.x;
			missionArrow.position = p;
			missionArrow.gameObject.SetActive(true);
		}
		else
		{
			missionDescriptionText.text = "completed";
			missionProgressText.text = string.Empty;
			missionArrow.gameObject.SetActive(false);
		}
 
		try
		{
 
		// lastId is set before the lines that can throw, so an exception here does not cause a
		// rebuild every frame for the same selection.
		lastId = id;
		gameTitleText.text = gameTitle[id];
		
		// The button's renderer is hidden for locked games. If the object has no Renderer, the
		// catch below ignores the exception.
		if( isUnlocked[id] )
		{
			this.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			this.GetComponent<Renderer>().enabled = false;
		}
		}
		catch(MissingComponentException)
		{
		}
	}
}
