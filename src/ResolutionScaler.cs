/*
 * Narrows a camera's field of view and places chosen objects and UI elements. ScaleResolution
 * clamps the percent to the range 0 to 1. It then subtracts up to addZoom from the field of view
 * captured in Awake and writes fixed local positions and scales. In debugMode it runs every frame
 * from scalePercent.
 */
using UnityEngine;

//scales gui
public class ResolutionScaler : MonoBehaviour {
	public bool debugMode;

	public Camera zoomCamera;
	float addZoom = 5f;
	float originalZoom = 60.8f;
	public float scalePercent = 1f;

	public GameObject[] objectMove;
	public Vector3[] objectMoveTo;
	public Vector3[] objectMoveScale;
	public RectTransform[] guiMove;
	public Vector3[] guiMoveTo;
	public Vector3[] guiMoveScale;


	void Awake()
	{
		originalZoom = zoomCamera.fieldOfView;
	}

	// Update is called once per frame
	void Update () {
		if (debugMode)
		ScaleResolution (scalePercent);
	}

	void ScaleResolution(float percent)
	{
		if (percent>1f)percent=1f;
		if (percent<0f)percent=0f;

		// Example: if Awake read 60 and percent is 0.5, the field of view becomes 60 - 5 * 0.5 =
		// 57.5.
		zoomCamera.fieldOfView = originalZoom - (addZoom * percent);

		// objectMoveTo and objectMoveScale are indexed in parallel with objectMove, so each must
		// be at least as long; the gui arrays follow the same rule.
		for (int i = 0; i < objectMove.Length; i++) {
			if (objectMove [i] == null)continue;
			objectMove [i].transform.localPosition = objectMoveTo [i];
			// A zero vector in the scale array means keep the current scale; positions are always
			// written, whatever the percent.
			if(objectMoveScale[i]!=Vector3.zero)
			objectMove [i].transform.localScale = objectMoveScale[i];
		}
			
		
		for (int i = 0; i < guiMove.Length; i++) {
			if (guiMove [i] == null)continue;
			guiMove [i].localPosition = guiMoveTo [i];
			if(guiMoveScale[i]!=Vector3.zero)
			guiMove [i].localScale = guiMoveScale[i];
		}
	}
}
