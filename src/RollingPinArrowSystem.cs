/*
 * Updates, each frame, column arrows and a spinning rolling pin. The arrow group is hidden when
 * tiles can't be added, the game has ended, a special is active, a combo popup is visible or a
 * combo is running. Each arrow bobs on a cosine wave and hides when its column is full. The pin
 * turns in step with the lift's speed and shakes while any column is full.
 */
using UnityEngine;

public class RollingPinArrowSystem : MonoBehaviour {
	public PuzzlerEngine engine;
	public PuzzlePushMover lift;
	public Transform rollingPinParent;
	public GameObject arrowParent;
	public GameObject[] arrows;
	public GameObject rollingPinMesh;
	public bool reverse = false;
	public bool useZ = false;
	public bool useX = false;
	public bool useSelf = false;
	float shake;

	// Update is called once per frame
	void Update () {
		if (!engine.puzzleCanvas.TileAddAllowed () || engine.HasEnded () || engine.puzzleCanvas.IsSpecialActivated() 
			|| engine.comboPopupSystem.IsPopupVisible(false,true) || engine.puzzleCanvas.runningCombo>0) {
			arrowParent.SetActive (false);
		} else {
			arrowParent.SetActive (true);
		}

		// arrows is indexed in parallel with puzzleColumn, so puzzleColumn needs at least as many
		// entries.
		for(int i = 0; i < arrows.Length; i++)
		{
			// The bob has an amplitude of 0.025, and each arrow lags the previous one by 0.5
			// radians, making a ripple; x is kept and z is forced to 0.
			arrows [i].transform.localPosition = new Vector3 (arrows [i].transform.localPosition.x, Mathf.Cos(Time.time*5f-(i*0.5f))*0.025f, 0f);

			if (engine.puzzleCanvas.puzzleColumn [i].IsFull ()) {
				arrows [i].SetActive (false);
			} else {
				arrows [i].SetActive (true);
			}
		}

		UpdateRollingPin ();
	}

	void UpdateRollingPin()
	{
		// Example: a lift speed of 2 gives 100 degrees per second, negated when reverse is set.
		float speed = 50f * lift.GetSpeed ();
		if (reverse)speed = -speed;
		// useZ takes priority over useX; with neither set the pin turns around y.
		if (useZ)
		rollingPinParent.Rotate (0f, 0f, speed * Time.deltaTime, useSelf?Space.Self:Space.World);
		else if (useX) {
			rollingPinParent.Rotate (speed * Time.deltaTime, 0f, 0f, useSelf ? Space.Self : Space.World);
		} else{
			rollingPinParent.Rotate (0f, speed * Time.deltaTime, 0f, useSelf ? Space.Self : Space.World);
		}

		Vector3 vibrate = Vector3.zero;
		if (lift.engine.puzzleCanvas.AColumnIsFull ()) {
			// Time builds up, and each time it passes 0.02 s one jolt fires. The jolt is a z
			// offset of 0.02 to 0.03 with a random sign, plus an extra turn around x. At most one
			// jolt fires per frame, and the leftover time carries over.
			shake += Time.deltaTime;
			float shakeTimer =  0.02f;
			if (shake >shakeTimer) {
				vibrate.z = Random.Range (0.02f, 0.03f);
				// The integer Range excludes the upper bound, so it yields 0 or 1, a half chance
				// of flipping the sign.
				if (Random.Range (0, 2) == 0)vibrate.z = -vibrate.z;
                speed -= 20f;
				rollingPinParent.Rotate (speed * Time.deltaTime, 0f, 0f, useSelf ? Space.Self : Space.World);
				shake -= shakeTimer;
			}
		}
		// This is written every frame, so on frames without a jolt the parent snaps back to a zero
		// local position.
		rollingPinParent.parent.localPosition = vibrate;
	}
}
