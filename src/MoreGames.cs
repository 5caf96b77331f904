/*
 * Asks the ad system to show its more-games view, if the system exists.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour 
{
	public void OpenMoreGames()
	{
		if(AdsSystem.Instance)
			AdsSystem.Instance.DisplayMoreGames();
	}
}
