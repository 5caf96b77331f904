/*
 * Clicking loads scene index 0 through Application.LoadLevel.
 */
using UnityEngine;

public class ReturnToMenuButton : MonoBehaviour
{

	void OnMouseDown ()
	{
		Application.LoadLevel (0);
	}
}
