/*
 * Each time the object is enabled, it replaces the local rotation with Euler angles picked per
 * axis between rotateMin and rotateMax.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RandomLocalRotateOnEnable : MonoBehaviour {
	public Vector3 rotateMin;
	public Vector3 rotateMax;
	void OnEnable () 
	{
		// The seed belongs to the shared UnityEngine.Random state, so this change affects every
		// later Random call in the game.
		Random.seed+=731;
		transform.localRotation = Quaternion.Euler (Random.Range (rotateMin.x, rotateMax.x), Random.Range (rotateMin.y, rotateMax.y), Random.Range (rotateMin.z, rotateMax.z));
	}
}
