/*
 * On click, hides the target object. If the target has a ReviveScreen, it is hidden only when
 * MiraclePillSystem.UsePill returns true.
 */
using UnityEngine;

public class DisableOnClick : MonoBehaviour
{
	public GameObject objectToDisable;
	void OnMouseDown ()
	{
		ReviveScreen revive = objectToDisable.GetComponent<ReviveScreen>();
		if(revive != null)
        {
            if (MiraclePillSystem.UsePill())
            {
                objectToDisable.SetActive(false);
            }
		} else {
        objectToDisable.SetActive(false);
		}
	}
}
