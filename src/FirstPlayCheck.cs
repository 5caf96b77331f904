/*
 * Shows its object in Start only when PlayerInfo.PlayerPlayStatus is zero, and hides it otherwise.
 */
using UnityEngine;

public class FirstPlayCheck : MonoBehaviour {
	public bool enable;

	void Start() {
		if (PlayerInfo.PlayerPlayStatus == 0) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}
}
