/*
 * Hides this object and shows the mission screen once the TutorialDone key exists; FinishTutorial
 * stores that key.
 */
using UnityEngine;

public class TutorialModeCheck : MonoBehaviour {

    public GameObject missionScreen;

	void Awake () {
        if(PlayerPrefs.HasKey("TutorialDone"))
        {
            missionScreen.SetActive(true);
            gameObject.SetActive(false);
        }
	}

    public void FinishTutorial(){

        PlayerPrefs.SetInt("TutorialDone", 1);

    }
}
