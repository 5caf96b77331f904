/*
 * Activates one referenced object whenever this object becomes enabled.
 */
using UnityEngine;

public class EnableObjectOnEnable : MonoBehaviour {

	public GameObject enableObj;

	void OnEnable()
	{
		enableObj.SetActive(true);
	}
}
