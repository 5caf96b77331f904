using UnityEngine;

public class FrameRateChanger : MonoBehaviour {
	// Alter the frame rate for the mobile.
	
	void FixedUpdate() {
		if (GameSettings.GetBattery ()) {
			Application.targetFrameRate = -1;
		} else {
			Application.targetFrameRate = 30;
		}
	}
}
