/*
 * Loads the scene at build index scene when this object is clicked.
 */
using UnityEngine;

public class GotoSceneOnClick : MonoBehaviour {

	public int scene = 1;

	void OnMouseDown()
	{
		Application.LoadLevel (scene);
	}
}
