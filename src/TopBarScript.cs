/*
 * Shows or hides the top bar through its CanvasGroup, with a lazily found singleton; while a slot
 * machine is active the bar is made non-interactive.
 */
using UnityEngine;

public class TopBarScript : MonoBehaviour {

    protected static TopBarScript instance;
	public static TopBarScript Instance
	{
		get
		{
			// Falls back to a scene search when OnEnable has not yet registered an instance.
			if(instance == null)
			{
				instance = FindObjectOfType<TopBarScript>();
				instance.gameObject.name = "[Top Bar System]";
			}
			
			return instance;
		}
	}

	public GameObject topBarUI;

	void OnEnable()
	{
		if(this!=instance)
			instance=this;

		EnableDisableTopBar(defaultState);
	}

    bool update = true;
    public bool defaultState;
    public bool animate = true;
    void Update()
    {
        if (!update)
            return;

        if(SlotMachine.SlotMachineActive)
        {
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else
        {
			GetComponent<CanvasGroup>().interactable = GetComponent<CanvasGroup>().alpha > 0;
            GetComponent<CanvasGroup>().blocksRaycasts = GetComponent<CanvasGroup>().alpha > 0;
            // After the first frame with no active slot machine, interactivity follows alpha and
            // Update returns at once from then on.
            update = false;
        }
    }

    public void EnableDisableTopBar(bool choice)
    {
		GetComponent<CanvasGroup>().interactable =  choice;
		GetComponent<CanvasGroup>().blocksRaycasts = choice;
		GetComponent<CanvasGroup>().alpha = choice?1:0;
    }



}
