/*
 * Holds the quit dialog and the credits popup. ShowQuitDialog, called by BackKeyFunction with the active
 * scene's name, shows the quit dialog, the same one in every scene. The dialog's quit button calls Quit;
 * OpenSettings.OpenCredits shows creditsPopup.
 */
using UnityEngine;

public class CallStateManager : MonoBehaviour {
	protected static CallStateManager instance;
	public static CallStateManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<CallStateManager> ();
			}
			return instance;
		}
	}

	public GameObject quitDialog;
	public GameObject creditsPopup;

	public void ShowQuitDialog(string sceneName){
		quitDialog.SetActive (true);
	}

	public void Quit(){
		Application.Quit ();
	}
}
