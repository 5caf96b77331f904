/*
 * Turns the object by random Euler angles between rotateMin and rotateMax on the first Update
 * after each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RandomRotateOnEnable : MonoBehaviour {
	public Vector3 rotateMin;
	public Vector3 rotateMax;
	bool rotated;
	void OnEnable () 
	{
		rotated = false;
	}


	void Update () 
	{
		if (rotated) return;
		rotated = true;
		// Rotate adds to the current rotation instead of replacing it, so repeated enables stack
		// their turns.
		transform.Rotate (Random.Range (rotateMin.x, rotateMax.x), Random.Range (rotateMin.y, rotateMax.y), Random.Range (rotateMin.z, rotateMax.z));
	}
}
