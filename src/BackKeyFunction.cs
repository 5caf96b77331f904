/*
 * Ties a Button on the same object to BackKeyTracker: it is added to the tracker's list on enable,
 * passed to RemoveLast on disable and to Activate on any frame Escape goes down, and nothing
 * happens without a Button or tracker. ShowQuitDialog sends the active scene's name to
 * CallStateManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackKeyFunction : MonoBehaviour {
	void OnEnable(){
		if (gameObject.GetComponent<Button>() != null && BackKeyTracker.Instance) {
			BackKeyTracker.Instance.backButtons.Add (gameObject.GetComponent<Button>());
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape) && gameObject.GetComponent<Button>() != null && BackKeyTracker.Instance) {
			BackKeyTracker.Instance.Activate (gameObject.GetComponent<Button> ());
		}
	}
	void OnDisable(){
		if (gameObject.GetComponent<Button>() != null && BackKeyTracker.Instance) {
			BackKeyTracker.Instance.RemoveLast (gameObject.GetComponent<Button>());
		}
	}
	public void ShowQuitDialog(){
		if (CallStateManager.Instance) {
			CallStateManager.Instance.ShowQuitDialog (SceneManager.GetActiveScene ().name);
		}
	}
}
