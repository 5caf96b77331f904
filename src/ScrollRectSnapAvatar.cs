/*
 * Avatar version of the snap scroller that waits for the AvatarLoader, rebuilds its child list on
 * every check, and pushes the centered avatar's data to an info panel. Its Update repeats the base
 * snapping steps but also drives an optional second ScrollRectSnapAvatar, making it center the
 * same index. It refreshes the panel after the initial jump and while dragging. On disable it
 * returns the panel to the first item and the ScrollRect to its start before clearing the arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnapAvatar : ScrollRectSnap
{
    //reference to avatarloader
    public AvatarLoader loader;
    public AvatarInfoPanel avatarPanel;
    public bool updateAvatar = false;
    public Avatar middleAvatar;
    public ScrollRectSnapAvatar scrollRectSnapFollows;

    public override bool CheckIfInitialized()
    {
        if (loader.initialized)
        {
            // Rebuilding here means GetCenterObject, which calls this check, always indexes a
            // freshly gathered list.
            Initialize();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike the base, there is no init guard: children are re-read on every call, so avatars
    /// added or removed by the loader are picked up.
    /// </summary>
    public override void Initialize()
    {
        contents = new RectTransform[contentHolder.childCount];
        for (int i = 0; i < contentHolder.childCount; i++)
        {
            contents[i] = contentHolder.GetChild(i).GetComponent<RectTransform>();
        }
        distance = new float[contents.Length];
    }
    // Update is called once per frame
    void Update()
    {
        if (!CheckIfInitialized())
        {
            return;
        }

        Initialize();

        //must check if the content distance is accurate before updating
        if (!contentDistanceCheck)
        {
            if (contentDistance == 0)
            {
                //calculate the content distance dynamically according to the contentholder width
                contentDistance = (int)Mathf.Abs(contents[1].anchoredPosition.x) - (int)Mathf.Abs(contents[0].anchoredPosition.x);
            }
            else
            {
                contentDistanceCheck = true;
            }
        }
        else
        {
            if (scrollRectSnapFollows)
            {
                //if this is a follower, lerp towards the leader
                scrollRectSnapFollows.minContentNumber = minContentNumber;
                // The linked scroller eases by its own step toward the same index, so two rows
                // with different spacing stay matched item for item.
                scrollRectSnapFollows.LerpToContent(scrollRectSnapFollows.minContentNumber * -scrollRectSnapFollows.contentDistance);
            }

            if (forceLerp)
            {
                minContentNumber = 0;
                panel.anchoredPosition = new Vector2(minContentNumber * -contentDistance, panel.anchoredPosition.y);
                // Fills the panel for the first avatar as soon as the jump lands.
                UpdateCharacterInfo();
                forceLerp = false;
            }
            else
            {
                //getting the distance between the middle point of the screen and the content object
                for (int i = 0; i < contents.Length; i++)
                {
                    distance[i] = Mathf.Abs(center.transform.position.x - contents[i].transform.position.x);
                }
                //smallest distance
                float minDistance = Mathf.Min(distance);

                //check to see which content object has a distance closer to the minDistance.  This will help set it as the current content
                for (int a = 0; a < contents.Length; a++)
                {
                    if (minDistance == distance[a])
                    {
                        minContentNumber = a;
                    }
                }

                //if dragging isn't active, lerp to the closest content
                if (!dragging)
                {
                    LerpToContent(minContentNumber * -contentDistance);
                }
            }


        }

        // While dragging, the panel tracks whichever avatar is currently nearest the center.
        if (dragging)
            UpdateCharacterInfo();
    }

    void LerpToContent(int position)
    {
        //lerp to the objects position.  close to pulling to an exact content snap position
        float newPosition = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10);
        panel.anchoredPosition = new Vector2(newPosition, panel.anchoredPosition.y);

    }

    //methods to use for putting it as a onMouseDown and OnMouseUp to pause scrolling while selecting an object
    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }

    void UpdateCharacterInfo()
    {
        if (updateAvatar)
        {
            // The center child must carry an AvatarUI for this lookup.
            middleAvatar = GetCenterObject().GetComponent<AvatarUI>().data;
            avatarPanel.UpdatePanel(middleAvatar);
        }
    }

    public int GetCenter()
    {
        return minContentNumber;
    }

    void OnDisable()
    {
        minContentNumber = 0;
        // This is the same first-slot position as the initial jump, x 0.
        panel.anchoredPosition = new Vector2(minContentNumber * -contentDistance, panel.anchoredPosition.y);
        UpdateCharacterInfo();
        // Left false because the reset to the first item has just been done here.
        forceLerp = false;
        if (this.GetComponent<ScrollRect>())
        {
            // A normalized value of 0 is the left edge horizontally and the bottom edge
            // vertically.
            if (this.GetComponent<ScrollRect>().horizontal)
                this.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
            if (this.GetComponent<ScrollRect>().vertical)
                this.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
        UpdateCharacterInfo();

        // Update rebuilds these from the holder, so snapping resumes after the object is enabled
        // again.
        contents = new RectTransform[0];
        distance = new float[0];
    }
}
