/*
 * The stack of back buttons for the Android back key. Each BackKeyFunction adds its Button when it is
 * enabled and takes it off when it is disabled. On a back key press every BackKeyFunction calls Activate,
 * and only the last Button added, the one on the top-most open screen, is clicked, once per press.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackKeyTracker : MonoBehaviour {
	protected static BackKeyTracker instance;
	public static BackKeyTracker Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<BackKeyTracker> ();
			}
			return instance;
		}
	}

	public List<Button> backButtons = new List<Button> ();

	// The frame of the last click, so that one press clicks one button even when the click changes the stack.
	int lastFrame = -1;

	public void Activate(Button button){
		if (lastFrame == Time.frameCount || backButtons.Count == 0 || backButtons [backButtons.Count - 1] != button) {
			return;
		}
		lastFrame = Time.frameCount;
		button.onClick.Invoke ();
	}

	public void RemoveLast(Button button){
		int index = backButtons.LastIndexOf (button);
		if (index >= 0) {
			backButtons.RemoveAt (index);
		}
	}
}
