/*
 * Tracks whether a popup is open: enabling it marks it open, Close starts its Close animation, and
 * DeactivateUI marks it closed and hides it.
 */
using UnityEngine;

public class PopupModal : MonoBehaviour {

    public bool isOn;
    public bool isMissionLockedPopup;

    void OnEnable()
    {
        Open();
    }

    void Open()
    {
        isOn = true;
    }

    public void Close()
    {
        // A locked-mission popup also clears the static MissionButton.missionPointerClicked flag
        // when closing.
        if(isMissionLockedPopup)
        {
            MissionButton.missionPointerClicked = false;
        }
        
        GetComponent<Animator>().Play("Close");
    }

    public void DeactivateUI()
    {
        isOn = false;
        gameObject.SetActive(false);
    }
}
