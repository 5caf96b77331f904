/*
 * On Awake, when the saved play status equals status, activates the enable list, deactivates the
 * disable list and makes the listed buttons non-interactable. On a mismatch nothing changes, so
 * the scene keeps its own setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPlayerStatus : MonoBehaviour {
	[Header("[-1] Init, [0] FirstPlay")]
	[Header("[1] FirstMenu, [2] NormalPlay")]
 
	public int status;
	public GameObject[] enable;
	public GameObject[] disable;
	public Button[] disableInteractable;

    void Awake()
    {
        if (PlayerInfo.PlayerPlayStatus == status)
        {
            foreach (GameObject g in enable)
                g.SetActive(true);
            foreach (GameObject g in disable)
                g.SetActive(false);
            foreach (Button b in disableInteractable)
                b.interactable = false;
        }
    }
    
}
