/*
 * Turns one map slot into a working mission button. When the slot is enabled it pulls a pooled
 * button from MissionGoalLoader's prefab, takes that child's text, image and animator as its own,
 * and then picks its look and click action from the mission's locked state and stars in
 * PlayerInfo. When it is disabled it hides its children. Clicking an open mission stores it as the
 * current mission, builds the mission set UI, and has MissionGoalLoader walk the pointer to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour
{
    public int missionSetID;
    public Text missionNumber;
    public Button missionButton;
    public bool isSpecialMission;
    public Sprite[] sprites;
    public Image missionStateImage;
    public Animator animator;
    public GameObject playButton;
    public bool unplayedUnlocked;
    public static bool missionPointerClicked;

    private void OnEnable()
    {
        PoolManager.Instance.ReuseObject(MissionGoalLoader.Instance.prefab, Vector3.zero,
            Quaternion.identity).transform.SetParent(transform);
        // Child 0 is assumed to be the pooled object attached just above, so every cached
        // reference below points at it.
        transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        missionButton = transform.GetChild(0).GetComponent<Button>();
        animator = transform.GetChild(0).GetComponent<Animator>();
        playButton = transform.GetChild(0).gameObject;
        missionNumber = transform.GetChild(0).GetComponent<MapMissionButton>().text;
        missionStateImage = transform.GetChild(0).GetComponent<MapMissionButton>().image;
        Load();

        if (playButton.activeSelf == false)
        {
            playButton.SetActive(true);
        }
    }
    
    private void OnDisable()
    {
        foreach (Transform t in transform)
        {
            t.GetComponent<MapMissionButton>().Hide();
        }
    }
    private void FixedUpdate()
    {
        if (GameSettings.GetBattery())
        {
            if (AnimationStopper.isMoving == true)
            {
                if(animator)
                    animator.enabled = false;
                return;
            }

            if(animator)
                animator.enabled = true;
            return;
        }

        if(animator)
            animator.enabled = false;
    }

    public void CheckMission()
    {
        if (PlayerInfo.Instance.CheckIfMissionLocked(missionSetID))
        {
            return;
        }

        if (PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetID) == 0)
        {
            unplayedUnlocked = true;
        }
    }

    public void Load()
    {
        // remove pre load listeners
        missionButton.onClick.RemoveAllListeners();
        
        // IDs are zero-based and the label is one-based: ID 0 shows "1".
        missionNumber.text = (missionSetID+1).ToString();

        if (PlayerInfo.Instance.CheckIfMissionLocked(missionSetID))
        {
            // if missionID is locked
            missionStateImage.sprite = sprites[4];
            missionNumber.gameObject.SetActive(false);
            missionButton.onClick.AddListener(OpenLockedWindow);
            animator.enabled = false;
            return;
        }
        
        // Offsetting normalized start time by ID puts neighbours out of step: ID 10 starts at 0.5
        // of the clip.
        animator.Play(0,0,missionSetID*(0.05f));
        animator.speed = 1f;
        missionNumber.gameObject.SetActive(true);
        missionStateImage.sprite = sprites[PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetID)];
        if (PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetID) == 0)
        {
            unplayedUnlocked = true;
            // Unplayed missions drop the offset and run faster, so they stand out from played
            // ones.
            animator.Play(0,0,0f);
            animator.speed = 1.5f;
        }
        missionButton.onClick.AddListener(OpenMissionWindow);
    }

    public void OpenMissionWindow()
    {
        MissionSystem.debug = false;
        PlayerInfo.Instance.PlayerCurrentMission = missionSetID;
        MissionSetUI.Instance.GenerateFromArray(missionSetID);
        MissionGoalLoader.Instance.SetClickedMission(this);
        // Passing false matters, because a walk that opens the window calls this method again when
        // it ends.
        MissionGoalLoader.Instance.AnimateBalloonNoExtend(false);

    }

    public void OpenLockedWindow()
    {
        PopupSystem.Instance.Open(Popups.LockedMission);
    }

}
