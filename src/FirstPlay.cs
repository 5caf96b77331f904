/*
 * Runs the first-launch intro: the name-entry screen stays up until a PlayerName is saved in
 * PlayerPrefs, and then, once per run, the animation starts six seconds later and the intro panel
 * is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPlay : MonoBehaviour {
	public GameObject init;
	public GameObject introScreen;
	public GameObject introPanel;
	public GameObject anim;

	public Text playerName;
	public Text bannerPlayerName;

	/// <summary>
	/// Static, so it stays true for the rest of the run, and later enables hide the intro panel at
	/// once.
	/// </summary>
	private static bool initialized = false;

	void OnEnable () {
		if (initialized) {
			introPanel.SetActive (false);
		}
		CheckName ();
	}

	void CheckName() {
		if (PlayerPrefs.HasKey ("PlayerName")) {
			introScreen.SetActive (false);
			if(!initialized) {
				Invoke ("ActivateAnimation", 6f);
			}
		} else {
			introScreen.SetActive (true);
		}
	}

	void ActivateAnimation() {
		initialized = true;
		anim.SetActive (true);
		introPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void RegisterPlayerName() {
		// An empty entry saves nothing and leaves the name screen showing.
		if (playerName.text == null || playerName.text == string.Empty) {
			return;
		}

		PlayerPrefs.SetString ("PlayerName", playerName.text);
		PlayerPrefs.Save ();
		CheckName ();
	}
}
