/*
 * Clicking this object calls AchievementsP.ClearAllNew.
 */
using UnityEngine;

public class GameAwardClearNew : MonoBehaviour
{

	void OnMouseDown ()
	{
		AchievementsP.ClearAllNew();
	}
}
