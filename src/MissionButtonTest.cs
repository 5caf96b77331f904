/*
 * Keeps a map slot's state fields and, each physics step, checks whether the slot's rectangle
 * overlaps the screen vertically. The first time it is seen, it attaches a pooled MapPoolManager
 * prefab as its only child. The Load and open methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MissionButtonTest : MonoBehaviour
{
    [Range(0, 100)] public int missionSetID;
    public Text missionNumber;
    public Button missionButton;
    public bool isSpecialMission;
    public Sprite[] sprites;
    public Image missionStateImage;
    public Animator animator;
    public GameObject playButton;
    public bool unplayedUnlocked;

    public bool isOnScreen;
    
    public void Load()
    {
    }

    public void OpenMissionWindow()
    {
    }

    public void OpenLockedWindow()
    {
    }

    private void FixedUpdate()
    {
        CheckIfOnScreen();
    }

    private void CheckIfOnScreen()
    {
        Vector3[] v = new Vector3[4];
        GetComponent<RectTransform>().GetWorldCorners(v);

        // Taking the max and min of all four corners gives the vertical extent whatever the
        // rotation.
        float upperBorder = Mathf.Max(v[0].y, v[1].y, v[2].y, v[3].y);
        float lowerBorder = Mathf.Min(v[0].y, v[1].y, v[2].y, v[3].y);

        // Only vertical overlap is tested, so a slot off to the side still counts as on screen.
        if (upperBorder < 0 || lowerBorder > Screen.height)
        {
            isOnScreen = false;
        }
        else
        {
            isOnScreen = true;
            // attaches button and playbutton
            if (transform.childCount == 0)
            {
                PoolManager.Instance.ReuseObject(MapPoolManager.Instance.prefab, Vector3.zero, Quaternion.identity).transform.SetParent(transform);
                transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            }
        }
    }

}
