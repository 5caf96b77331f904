/*
 * Deactivates its own object in Start, which runs only while the object is active.
 */
using UnityEngine;

public class EnableDisable : MonoBehaviour {

	void Start ()
	{
		gameObject.SetActive (!gameObject.activeSelf);
	}
}
