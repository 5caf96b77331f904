/*
 * On enable and each frame, copies the first enabled camera's rotation so the object faces the way
 * that camera does.
 */
using UnityEngine;

public class BillboardObject : MonoBehaviour {

	void OnEnable(){
		if (Camera.allCameras.Length>0) {
			transform.rotation = Camera.allCameras[0].transform.rotation;
		}
	}
	void Update () {
		if (Camera.allCameras.Length>0) {
			transform.rotation = Camera.allCameras[0].transform.rotation;
		}
	}
}
