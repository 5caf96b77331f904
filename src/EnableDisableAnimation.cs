/*
 * Exposes one public call that deactivates this component's own GameObject.
 */
using UnityEngine;

public class EnableDisableAnimation : MonoBehaviour {

	public void DisableGameObject()
	{
		gameObject.SetActive (false);
	}
}
