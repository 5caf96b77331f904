/*
 * Hides the target while the slot machine is active and restores it once it is not, then stops
 * checking. With a target assigned the component also removes itself; without one, the CanvasGroup
 * alpha on this object is toggled instead.
 */
using UnityEngine;

public class CheckSlotMachineIfActive : MonoBehaviour 
{
    /// <summary>
    /// This field hides the inherited gameObject, so inside this class the name refers to the
    /// assigned target.
    /// </summary>
    public GameObject gameObject;

    bool update = true;

	void Update () 
    {
        if (!update)
            return;

        if (SlotMachine.SlotMachineActive)
        {
            
            if (gameObject)
                gameObject.SetActive(false);
            else
                GetComponent<CanvasGroup>().alpha = 0;
        }
        else 
        {
            if (gameObject)
            {
                gameObject.SetActive(true);
                Destroy(GetComponent<CheckSlotMachineIfActive>());
            } else
            { 
                GetComponent<CanvasGroup>().alpha = 1;
            }
            
            update = false;
        }
	}
}
