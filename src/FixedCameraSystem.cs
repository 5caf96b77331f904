/*
 * Moves the camera smoothly between named preset points. ChangeCameraPoint picks a point by name,
 * hides the enabledObjects of every point, then shows the chosen point's enabledObjects and hides
 * its forceDisableObjects. Update then eases position, rotation and lens size toward that point
 * until IsFinished finds the camera within 0.01 units, after which movement stops. Points marked
 * flipOnOrientation mirror their x when the engine reports a flipped screen.
 */
using UnityEngine;

[System.Serializable]
public class FixedCameraPoint {
	public string name;
	public Vector3 position;
	public Vector3 rotation;
	public float fieldOfView;
	public float lerpSpeed = 10f;
	public GameObject[] enabledObjects;
	public GameObject[] forceDisableObjects;
	public bool flipOnOrientation;
}

public class FixedCameraSystem : GenericCameraSystem {
	public PuzzlerEngine engine;
	public FixedCameraPoint[] fixedCameraPoint;
	public Camera camera;
	private int currentPoint;
	private bool finished = false;

	public void Reset() {
		ChangeCameraPoint ("default");
	}

	public void ChangeCameraPoint(string pointName) {
		Debug.LogError ("pointName" + pointName);
		finished = false;
		for(int i =0; i < fixedCameraPoint.Length; i++ ) {
			foreach(GameObject obj in fixedCameraPoint[i].enabledObjects) {
				if(obj != null) {
					obj.SetActive (false);
				}
			}
			// If no name matches, currentPoint keeps its old value. If names repeat, the last
			// match wins.
			if(pointName == fixedCameraPoint[i].name) {
				currentPoint = i;
			}
		}

		foreach(GameObject obj in fixedCameraPoint[currentPoint].enabledObjects) {
			if(obj != null) {
				obj.SetActive (true);
			}
		}

		foreach(GameObject obj in fixedCameraPoint[currentPoint].forceDisableObjects) {
			if(obj != null) {
				obj.SetActive (false);
			}
		}

	}

	public bool IsFinished() {
		// Once set, finished stays true until the next ChangeCameraPoint, even if the camera is
		// moved away.
		if (finished) {
			return finished;
		}

		FixedCameraPoint point = fixedCameraPoint [currentPoint];
		Vector3 pos = point.position;
		if (point.flipOnOrientation && engine.IsScreenFlip()) {
			pos.x = -pos.x;
		}
		
		if (Vector3.Distance (transform.position, pos) < 0.01f) {
			finished = true;
		}

		return finished;

	}

	// Update is called once per frame
	void Update () {
		if (IsFinished()) {
			return;
		}

		FixedCameraPoint point = fixedCameraPoint [currentPoint];
		// The lerp factor is a share of the remaining gap: 10 * (1/60) is about 0.17 per frame at
		// 60 fps, so motion slows as it nears the target.
		float speed = point.lerpSpeed * Time.deltaTime;
		Vector3 pos = point.position;
		if (point.flipOnOrientation && engine.IsScreenFlip()) {
			pos.x = -pos.x;
		}

		transform.position = Vector3.Lerp (transform.position, pos, speed);
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler(point.rotation), speed);
		camera.orthographicSize = Mathf.Lerp (camera.orthographicSize, point.fieldOfView, speed);
		camera.fieldOfView = Mathf.Lerp (camera.fieldOfView, point.fieldOfView, speed);
	}
}
