/*
 * Drives the vertical mission map. At Start it numbers every MissionButton in chapter order and
 * finds the current and latest unlocked-but-unplayed buttons. It then sizes the scroll content so
 * the latest button can be scrolled to, and centres the map pointer on the current mission. Later,
 * buttons call SetClickedMission and then AnimateBalloonNoExtend, and a coroutine walks the
 * pointer to the clicked mission while easing the content's anchored position. Start must run
 * before any walk, because the walk, ContentHeight and SnapTo depend on clickedMission and
 * latestMission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionGoalLoader : MonoBehaviour
{
    /// <summary>
    /// Each MissionButton takes one of these from the pool when it is enabled.
    /// </summary>
    public GameObject prefab;
    
    public MapChapterScript[] mapChapters;
    public GameObject[] mapButtons;
    public GameObject mapPointer;
    public GameObject mapPointerLatest;

    public static bool fromEndscreen;
    
    public MissionButton replayMissionButton;
    public MissionButton latestMission;
    public MissionButton clickedMission;

    protected static MissionGoalLoader instance = null;

    private static bool init;
    public Canvas canvas;
    public RectTransform scrollRect;
    public RectTransform scrollContent;
    public RectTransform extendFrom;
    public RectTransform extendTo;
    public MapFog mapFog;

    /// <summary>
    /// The first access searches the scene and renames the object it finds. Later accesses return
    /// the cached reference.
    /// </summary>
    public static MissionGoalLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MissionGoalLoader>();
                instance.gameObject.name = "MissionGoalLoader.Main";
            }
            return instance;
        }
    }

    private void Start()
    {
        // The pool holds 104 objects, one for each button slot on the map.
        PoolManager.Instance.CreatePool(prefab, 104);
        // number chapters
        int i = 0;
        // The first pass gives IDs 0, 1, 2 and so on in hierarchy order across all chapters. It
        // also runs CheckMission so that unplayedUnlocked is set before the second pass reads it.
        foreach (MapChapterScript mapChapter in mapChapters)
        {
            foreach (Transform t in mapChapter.MapPointersContainer)
            {
                if (t.GetComponent<MissionButton>())
                {
                    t.GetComponent<MissionButton>().missionSetID = i;
                    t.GetComponent<MissionButton>().CheckMission();
                    i++;
                }
            }
        }

        // By now i holds the button count, so the array is sized exactly.
        mapButtons = new GameObject[i];
        i = 0;
        foreach (MapChapterScript mapChapter in mapChapters)
        {
            foreach (Transform t in mapChapter.MapPointersContainer)
            {
                if (t.GetComponent<MissionButton>())
                {
                    // PlayerCurrentMission must match some button's ID, or clickedMission stays
                    // null and the pointer calls at the end of Start fail.
                    if (t.GetComponent<MissionButton>().missionSetID == PlayerInfo.Instance.PlayerCurrentMission)
                    {
                        SetClickedMission(t.GetComponent<MissionButton>());
                    }

                    if (t.GetComponent<MissionButton>().missionSetID == PlayerInfo.Instance.PlayerCurrentMission)
                    {
                        replayMissionButton = t.GetComponent<MissionButton>();
                    }

                    // Each match overwrites the last, so the unplayed button furthest along the
                    // map becomes the latest mission.
                    if (t.GetComponent<MissionButton>().unplayedUnlocked)
                    {
                        SetLatestMission(t.GetComponent<MissionButton>());
                    }
                   
                    mapButtons[i] = t.gameObject;
                    
                    i++;
                }
            }
        }

        // With every mission played or locked, the last button on the map is used instead.
        if (latestMission == null)
        {
            SetLatestMission(mapButtons[mapButtons.Length - 1].GetComponent<MissionButton>());
        }

        // The content is sized first, so the snap below can reach positions near the bottom.
        ExtendScrollContent();
        SetPointer(clickedMission.transform);
        CenterToMapPointer(clickedMission.transform);
        AdjustScrollRect();
    }

    public void SetLatestMission(MissionButton button)
    {
        latestMission = button;
        // The marker is moved into the button's container so that copying localPosition lines it
        // up with the button.
        mapPointerLatest.transform.SetParent(latestMission.transform.parent);
        mapPointerLatest.GetComponent<RectTransform>().localPosition = 
            latestMission.GetComponent<RectTransform>().localPosition;
    }

    public void SetClickedMission(MissionButton button)
    {
        clickedMission = button;
    }

    public void ExtendScrollContent()
    {
        // The computed value replaces the content height rather than adding to it.
        scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, ContentHeight);
    }
    
    /// <summary>
    /// This is the vertical gap, in the scroll view's local space, between the content origin and
    /// the latest button, plus half the screen and half the button. For example, a gap of 3000 on a
    /// 1920-pixel screen with a 100-unit button gives 3000 + 960 + 50 = 4010.
    /// </summary>
    private float ContentHeight
    {
        get
        {
            // distance between the row which the pointer will be on and the last row
            float distance = Mathf.Abs(
                scrollRect.transform.InverseTransformPoint(
                scrollRect.GetComponent<ScrollRect>().content.transform.position).y -
                scrollRect.transform.InverseTransformPoint(
                    latestMission.GetComponent<RectTransform>().transform.position).y);
            // distance needed to make the map mission button reachable for scrolling
            distance += Screen.height / 2 + 
                        latestMission.GetComponent<RectTransform>().sizeDelta.y / 2;
            
            return distance;
        }
    }

    private float HalfScroll
    {
        // The division is integer division, so an odd screen height loses half a pixel.
        get { return Screen.height / 2; }
    }

    public void GoToTop()
    {
        scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }

    public void AnimateBalloon(bool openWindow)
    {
        // The walk always goes to the latest mission, and the content is resized for it first.
        SetClickedMission(latestMission);
        ExtendScrollContent();
        StartCoroutine(LerpBalloon(latestMission.transform, 1.0f, openWindow));
    }

    public void AnimateBalloonNoExtend(bool openWindow)
    {
        StartCoroutine(LerpBalloon(clickedMission.transform, 1.0f, openWindow));
    }

    public void LerpToPointer()
    {
        mapPointer.transform.position = clickedMission.transform.position;
    }
    /// <summary>
    /// No walk happens here. The replay button's window opens directly, and only when asked.
    /// </summary>
    public void AnimateBalloonReplay(bool openWindow)
    {
        if (openWindow == true)
        {
            replayMissionButton.OpenMissionWindow();
        }
    }

    /// <summary>
    /// The y value is the vertical offset from the content origin to the target, used as an
    /// anchored y. A target 2000 units below the origin gives 2000. The x value stays where it is.
    /// </summary>
    private Vector2 SnapTo(Transform target)
    {
        var d = (Vector2)scrollRect.transform.InverseTransformPoint(scrollRect.GetComponent<ScrollRect>().content.transform.position) -
                (Vector2)scrollRect.transform.InverseTransformPoint(target.position);

        return new Vector2(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition.x, d.y);
    }

    // centers the mapPointer to the selected pointer without animation
    private void CenterToMapPointer(Transform to)
    {
        mapPointer.transform.position = to.position;
        // The scroll target always comes from clickedMission, whichever transform is passed in.
        // Adding half the screen minus the pointer height moves the target near the middle of the
        // view.
        Vector2 newScrollPosition = SnapTo(clickedMission.transform) + new Vector2(0, HalfScroll - mapPointer.GetComponent<RectTransform>().rect.height); ;

        scrollRect.GetComponent<ScrollRect>().content.anchoredPosition = newScrollPosition;
    }
    
    public void AdjustScrollRect()
    {
        mapFog.Check();
        // check for negative or positive scroll (direction dependent)
        if (scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition >= 0)
        {
            // When the normalized position is zero or above, the content is nudged up by one unit.
            // Otherwise it is nudged down by one unit.
            scrollRect.GetComponent<ScrollRect>().content.anchoredPosition = new Vector2(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition.x,
                scrollRect.GetComponent<ScrollRect>().content.anchoredPosition.y + 1);
        }
        else if(scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition <= 1)
        {
            scrollRect.GetComponent<ScrollRect>().content.anchoredPosition = new Vector2(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition.x,
                scrollRect.GetComponent<ScrollRect>().content.anchoredPosition.y - 1);
        }
    }

    /// <summary>
    /// auto mapPointer functions
    /// </summary>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="openWindow"></param>
    /// <returns></returns>
    private IEnumerator LerpBalloon(Transform to, float time, bool openWindow)
    {
        // 1 pixel line fixation
        AdjustScrollRect();
        
        float elapsedTime = 0.0f;
        Vector3 startPosition = mapPointer.transform.position;
        // This value is never read. The walk uses newScrollPosition instead.
        Vector2 newPosition = SnapTo(clickedMission.transform);
        var move = true;

        // currently only works for downward scrolling
        Vector2 newScrollPosition = SnapTo(clickedMission.transform) + new Vector2(0, HalfScroll - mapPointer.GetComponent<RectTransform>().rect.height); ;

        while (elapsedTime < time)
        {
            mapPointer.GetComponent<Animator>().SetBool("Walking", true);
            // The pointer follows a true linear path from its fixed start position.
            mapPointer.transform.position = Vector3.Lerp(startPosition, to.position, (elapsedTime / time));


            // if at top of window dont move more than 0
            if (Vector2.Lerp(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition,
                    newScrollPosition, (elapsedTime / time)).y >= 0)
            {
                move = false;
            }
            // if at end of window dist between height of content and actual position is smaller than window dont move any more
            else if (scrollRect.GetComponent<ScrollRect>().content.rect.height -
                     Mathf.Abs(Vector2.Lerp(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition,
                    newScrollPosition, (elapsedTime / time)).y) <= Screen.height)
            {
                Debug.LogError("height: " + 
                               scrollRect.GetComponent<ScrollRect>().content.rect.height);
                
                Debug.LogError("positione: " +
                               Mathf.Abs(Vector2.Lerp(scrollRect.GetComponent<ScrollRect>().content.anchoredPosition,
                    newScrollPosition, (elapsedTime / time)).y));
                                  
                // Once either limit is hit, move stays false for the rest of the walk, so the map
                // stops scrolling while the pointer keeps walking.
                move = false;
            }

            if (move == true)
            {
                scrollRect.GetComponent<ScrollRect>().content.anchoredPosition = Vector2.Lerp(
                    scrollRect.GetComponent<ScrollRect>().content.anchoredPosition,
                    newScrollPosition, (elapsedTime / time));
            }

            // The loop can end with elapsedTime just short of time, so the pointer is placed at
            // the target afterwards.
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        mapPointer.transform.position = to.position;
        mapPointer.GetComponent<Animator>().SetBool("Walking", false);
        AdjustScrollRect();

        if (openWindow)
        {
            // Opening the window happens only after the pointer has arrived.
            clickedMission.OpenMissionWindow();
        }
    }

    private void SetPointer(Transform target)
    {
        mapPointer.transform.position = target.position;
    }

}
