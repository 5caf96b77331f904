/*
 * Holds MissionMapUI's static map-touch block on while this object is active; the public wrappers
 * set or clear the block without toggling the object.
 */
using UnityEngine;

public class EnableDisableMapTouch : MonoBehaviour {

	void OnEnable()
	{
		MissionMapUI.disableMapTouch = true;
	}

	void OnDisable()
	{
		MissionMapUI.disableMapTouch = false;
	}

	public void DeactivateThis()
	{
		gameObject.SetActive(false);	
	}

	public void AnimatorDisableMapTouch()
	{
		OnEnable ();
	}

	public void AnimatorEnableMapTouch()
	{
		OnDisable ();
	}
}
