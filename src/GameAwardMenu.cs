/*
 * Polls the achievement unlock count and rewrites the "unlocked/total" text only when the count
 * changes. Starting lastUnlocked at -1 forces the first write.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameAwardMenu : MonoBehaviour
{
	public TextMesh awardAmountText;
	
	int lastUnlocked = -1;

	public void FixedUpdate ()
	{		
		int unlockedCount = AchievementsP.GetUnlockCount ();
		if (unlockedCount != lastUnlocked) {			
			awardAmountText.text = unlockedCount + "/" + AchievementsP.ACHIEVEMENTS_UNLOCK;
			lastUnlocked = unlockedCount;
		}		
	}
}
