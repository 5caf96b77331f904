/*
 * UI hook that opens the leaderboard through the persistent GameCenter instance.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class GameCenterButton : MonoBehaviour {

	public void ShowLeaderboardUI () {
		GameCenter.Instance.ShowLeaderboard ();
	}
}
