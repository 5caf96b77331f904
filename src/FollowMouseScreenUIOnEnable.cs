/*
 * Makes a dragged bread image follow the mouse or a chosen touch across the canvas, tilting it by
 * horizontal pointer speed. Enabling the object starts a hold and snaps it under the pointer.
 * Update keeps following while held, and hides the object whenever the puzzle special is active or
 * the game has ended. ActivateForce and ActivateEndForce toggle the object off and on to rerun
 * OnEnable. ReleaseForce ends the hold and triggers End. resetRotation is a one-shot flag: after
 * SetResetRotation(false), the next enable or ActivateForce keeps the current tilt, and the flag
 * then goes back to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowMouseScreenUIOnEnable : MonoBehaviour {
	public PuzzlerEngine engine;
	public Canvas canvas;
	public bool allowCurrent = true;
	public bool noFollowOnHold = true;
	public int touchId = -1;
	public Animator animator;
	public Image bread;
	private bool held = false;
	public DropBreadButton currentDropBread;
	public GameObject cantDropObject;
	/// <summary>
	/// Cached on first use as 0.5% of screen height in pixels, so 1080 gives 5.4. It comes from
	/// screen height, not from Screen.dpi.
	/// </summary>
	public static float DPI = -1;
	float rotation = 0;
	Vector3 lastFingerpos = Vector3.zero;
	bool fullBread = false;
	bool resetRotation = true;

	public static float GetDpi() {
		if (DPI < 0) {
			DPI = Screen.height * 0.005f;
		}
		return DPI;
	}

	public bool isHeld() {
		return held;
	}

	public void CantDrop(bool cant) {
		if (cantDropObject) {
			cantDropObject.SetActive (cant);
		}
	}

	void OnEnable () {
		if (engine.puzzleCanvas.IsSpecialActivated () || engine.gameEnded) {
			gameObject.SetActive(false);
			return;
		}
		held = true;
		touchId = -1;
		if (resetRotation) {
			lastFingerpos = Vector3.zero;

		}
		FollowMouse ();
		resetRotation = true;
	}

	public void SetResetRotation(bool reset) {
		resetRotation = reset;
	}

	void FollowMouse() {
		Vector2 localPoint;
		Vector3 mousePos;
		// With no touch id or no touches, the mouse is used. If the id is past the current touch
		// count, the last touch is used.
		if(touchId < 0 || Input.touches.Length == 0) {
			mousePos = Input.mousePosition;
		} else if(Input.touches.Length <= touchId) {
			mousePos = Input.touches[Input.touches.Length-1].position;
		} else {
			mousePos = Input.touches[touchId].position;
		}

		RectTransformUtility.ScreenPointToLocalPointInRectangle
			(canvas.transform as RectTransform, mousePos, canvas.worldCamera, out localPoint);

		transform.position = canvas.transform.TransformPoint(localPoint);
		// A zero last position marks a fresh hold: the tilt is cleared and the current pointer
		// becomes the reference, so the first frame has no delta.
		if(lastFingerpos == Vector3.zero) {
			transform.localRotation = Quaternion.Euler (0,0,0);
			rotation = 0;
			lastFingerpos = mousePos;
		}

		float deltaX = (lastFingerpos - mousePos).x;
		// Example: moving 20 pixels right on a 1080-high screen gives (-20 * -30) / 5.4, about
		// 111. The eased rotation heads toward that value and is then clamped to 45.
		deltaX = (deltaX * -30) / GetDpi ();
		
		rotation = Mathf.Lerp (rotation, deltaX, Time.deltaTime * 10);

		if (rotation < -45) {
			rotation = -45;
		}
		if (rotation > 45) {
			rotation = 45;
		}

		// Deltas between -10 and 10 leave the tilt alone, unless the pointer stopped completely.
		// Then the eased value, heading back toward zero, is applied, so the bread settles
		// upright.
		if (deltaX < 10 && deltaX > -10) {
			if(deltaX == 0) {
				transform.localRotation = Quaternion.Euler (0,0,rotation);
			}
		} else {
			transform.localRotation = Quaternion.Euler (0,0,rotation);
		}

		lastFingerpos = mousePos;
	}

	public void ReleaseForce() {
		held = false;
		touchId = -1;
		CantDrop (false);
		animator.SetTrigger ("End");
	}

	void Update () {
		if (engine.puzzleCanvas.IsSpecialActivated () || engine.gameEnded) {
			gameObject.SetActive(false);
			return;
		}

		if (!held) {
			return;
		}
		FollowMouse ();
	}

	public void DisableBread() {
		if(bread) {
			bread.enabled = false;
		}
	}

	public void VisibleBread() {
		CantDrop (false);
		if(bread) {
			fullBread = true;
			bread.color = Color.white;
			bread.enabled = true;
		}
	}

	public void SemiVisibleBread() {
		CantDrop (false);
		if(bread) {
			bread.color = new Color(1f, 1f,1f,0.5f);
			bread.enabled = true;
		}
		fullBread = false;
	}

	public void ActivateEndForce() {
		gameObject.SetActive (false);
		// Turning off and on reruns OnEnable, which restarts the hold and snaps to the pointer
		// before ReleaseForce ends it again.
		gameObject.SetActive (true);
		animator.Play ("Start");
		ReleaseForce ();
	}

	public void ActivateForce(int pointerId) {
		if (resetRotation) {
			gameObject.SetActive (false);
			gameObject.SetActive (true);
		}

		// Set after the re-enable, because OnEnable resets touchId to -1.
		touchId = pointerId;
		if (resetRotation) {
			FollowMouse ();
			animator.Play ("Start");
		}
		resetRotation = true;
	}

	public void DeactivateForce() {
		gameObject.SetActive (false);
	}

	public bool IsFullBread() {
		return fullBread;
	}
}
