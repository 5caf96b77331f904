/*
 * Keeps one persistent GameSystem object across scene loads and destroys other copies whenever
 * Instance is read or Awake runs. Awake also resets a stopped time scale and activates each
 * inactive direct child.
 */
using UnityEngine;

public class GameSystem : MonoBehaviour {
	protected static GameSystem instance;

	protected GameSystem() {
	}
	
	public static GameSystem Instance
	{
		get
		{
			if(instance == null)
			{
                instance = FindObjectOfType<GameSystem> ();
				instance.gameObject.name = "[Persistent Objects]";
				DontDestroyOnLoad(instance.gameObject);
			} else {
				foreach(GameSystem s in FindObjectsOfType<GameSystem>()) {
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
			instance = FindObjectOfType<GameSystem> ();
			instance.gameObject.name = "[Persistent Objects]";
			DontDestroyOnLoad(instance.gameObject);
		} else {
			foreach(GameSystem s in FindObjectsOfType<GameSystem>()) {
				if(instance != s) {
					Destroy(s.gameObject);
				}
			}
		}

		// Only a time scale of exactly zero is reset. Other values, such as 0.5, are kept.
		if(Time.timeScale == 0f) {
			Time.timeScale = 1f;
		}

		// Iterating a Transform visits direct children only, so grandchildren keep their own
		// active state.
		foreach(Transform tran in transform) {
			if(!tran.gameObject.activeSelf) {
				tran.gameObject.SetActive (true);
			}
		}
	}
}
