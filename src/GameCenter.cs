/*
 * Keeps a single persistent GameCenter object and wraps the Play Games social API. The first
 * instance found is renamed and kept across scene loads, and other copies are destroyed, both in
 * Awake and whenever Instance is read. Start activates the Play Games platform and signs in,
 * passing the user id to AnalyticsSystem on success. ReportScore and ShowLeaderboard each
 * authenticate again before acting.
 */
using UnityEngine;
using GooglePlayGames;

public class GameCenter : MonoBehaviour {
	protected static GameCenter instance;

	protected GameCenter() {
	}
	
	public static GameCenter Instance
	{
		get
		{
			if(instance == null)
			{
                // A GameCenter must already exist in a loaded scene, since the found object is
                // renamed and marked to survive loads.
                instance = FindObjectOfType<GameCenter> ();
				instance.gameObject.name = "[GameCenter System]";
				DontDestroyOnLoad(instance.gameObject);
			} else {
				GameCenter[] gameCenters = FindObjectsOfType<GameCenter>();
				foreach(GameCenter s in gameCenters) {
					if(instance != s) {
						Destroy(s.gameObject);
					}
				}
			}
			return instance;
		}
	}
	
	void Awake() {
		if(instance == null) {
			instance = FindObjectOfType<GameCenter> ();
			instance.gameObject.name = "[GameCenter System]";
			DontDestroyOnLoad(instance.gameObject);
		} else {
			GameCenter[] gameCenters = FindObjectsOfType<GameCenter>();
			foreach(GameCenter s in gameCenters) {
				if(instance != s) {
					Destroy(s.gameObject);
				}
			}
		}
	}
	void Start () {
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate (ProcessAuthentication);
	}
	
	void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			
			AnalyticsSystem.Instance.RegisterName(Social.localUser.id);
		}
		else
			Debug.Log ("Failed to authenticate");
	}

	public void ReportScore(long score, string leaderboardID) {
        Debug.Log("Reporting Score | " + score);
		// The score is sent only from a successful authentication callback. Failures are only
		// logged.
		Social.localUser.Authenticate ((bool loggedIn) => {
			if(loggedIn) {
				Debug.Log ("Authentication successful");
                Social.ReportScore (score, leaderboardID, (bool success) => {
					Debug.Log (success ? "REPORTED SCORE + " + score : "Failed to report score");
				});
			} else {
				Debug.Log ("Authentication failed");
			}
		});
	}

	public void ShowLeaderboard() {
        
		Social.localUser.Authenticate ((bool loggedIn) => {
			if(loggedIn) {
				Debug.Log ("Authentication successful");
				Social.ShowLeaderboardUI ();
			} else {
				// When sign-in fails, the leaderboard is not shown, and a new sign-in starts with
				// ProcessAuthentication as its callback.
				Social.localUser.Authenticate(ProcessAuthentication);
			}
		});		
	}

}
