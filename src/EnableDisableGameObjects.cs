/*
 * Each time this object is enabled, it activates and deactivates listed objects and sets listed
 * buttons interactable or not; a separate public call activates one more list.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableDisableGameObjects : MonoBehaviour 
{
	public GameObject[] enable;
	public GameObject[] disable;
	public Button[] interactablesOn;
	public Button[] interactablesOff;
	public GameObject[] enableOnAnimation;

	void OnEnable()
	{
		foreach (var item in enable) 
		{
			item.SetActive(true);
		}

		foreach (var item in disable) 
		{
			item.SetActive(false);
		}

		// Order decides duplicates: an object in both enable and disable ends inactive, and a
		// button in both button lists ends interactable.
		foreach (var item in interactablesOff) 
		{
			item.interactable = false;
		}

		foreach (var item in interactablesOn) 
		{
			item.interactable = true;
		}
	}

	public void EnableOnAnimation()
	{
		foreach (var item in enableOnAnimation) 
		{
			item.SetActive(true);
		}
	}
}
