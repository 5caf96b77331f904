/*
 * Moves the object once after each enable, on the next Update, to a local position picked per axis
 * between positionMin and positionMax.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RandomPositionOnEnable : MonoBehaviour {
	public Vector3 positionMin;
	public Vector3 positionMax;
	public bool localPosition;
	bool rotated;
	void OnEnable () 
	{
		rotated = false;
	}


	void Update () 
	{
		// OnEnable clears the flag, so the move happens on only the first Update after each enable
		// and never again until the next one.
		if (rotated) return;
		rotated = true;

		transform.localPosition = new Vector3 (Random.Range (positionMin.x, positionMax.x), Random.Range (positionMin.y, positionMax.y), Random.Range (positionMin.z, positionMax.z));
	}
}
