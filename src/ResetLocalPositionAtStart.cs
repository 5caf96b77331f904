using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//FOR ANIMATION WHERE YOU MOVE SOMETHING BY ITS LOCAL POSITION AND THE PARENT IS MOVING IT TO NEW POSITION
public class ResetLocalPositionAtStart : MonoBehaviour {
	Vector3 originalPosition;

	void Awake () {
		originalPosition = transform.localPosition;
	}

	void OnEnable () {
		transform.localPosition = originalPosition;
	}
}
