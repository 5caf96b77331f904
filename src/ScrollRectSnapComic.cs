/*
 * Vertical variant that snaps comic pages to a center marker and moves a dialogue panel in step
 * with them. Start gathers the children once, and OnEnable sets forceLerp. The next Update then
 * measures the step from the first two pages and jumps to page 0. Later frames re-measure the step
 * around the current page, find the page nearest the center in world y and, unless dragging, ease
 * toward it. Each easing step copies the panel's anchored position to dialoguePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnapComic : MonoBehaviour
{

    //reference to the content panel
    public RectTransform panel;
    //holder of content objects
    public Transform contentHolder;
    //content that has the snap effect
    public RectTransform[] contents;
    //object that represents the center of the screen
    public RectTransform center;
    //object that represents the center of the dialogue
    public RectTransform dialoguePanel;
    //distance between the objects and the center point
    private float[] distance;
    //bool that indicates whether it is scrolling or not
    private bool dragging;
    //distance between the content
    private int contentDistance;
    //number of content that is in the center
    private int minContentNumber;
    //avatar panel
    public AvatarInfoPanel avatarInfoPanel;
    private Avatar middleAvatar;

    private bool contentDistanceCheck;
    private bool forceLerp = true;

    void Start()
    {
        //assign content objects
        contents = new RectTransform[contentHolder.childCount];
        Debug.Log(contentHolder.childCount);
        for (int i = 0; i < contentHolder.childCount; i++)
        {
            contents[i] = contentHolder.GetChild(i).GetComponent<RectTransform>();
        }
        distance = new float[contents.Length];

    }

    void OnEnable()
    {
        forceLerp = true;
    }

    // Update is called once per frame
    void Update()
    {
        // *** BUG FIX: PLAYMAKER * ****
        // PlayMaker has an issue where it will recallibrate the component if it has a Awake() or OnEnable() function. 
        // So this is to force the lerp to go back to the start and fixes the issue where it starts in the center content holder instead of the left most.
        if (forceLerp)
        {
            // This needs at least two pages. Absolute values are subtracted, so pages at y 0 and
            // -800 give a step of 800.
            contentDistance = (int)Mathf.Abs(contents[1].anchoredPosition.y) - (int)Mathf.Abs(contents[0].anchoredPosition.y);
            minContentNumber = 0;
            // Page n sits at panel y n × step, since the panel moves up to reveal lower pages.
            panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, minContentNumber * contentDistance);
            UpdateCharacterInfo();
            forceLerp = false;
        }
        else
        {
            int minContentCheckAhead = 0;
            // The last page has no next page, so the gap to the previous one is used instead.
            if (minContentNumber + 1 >= distance.Length)
            {
                // For example, on the last of pages at y -2500 and -3400, the step is 3400 - 2500
                // = 900.
                contentDistance = (int)Mathf.Abs(contents[minContentNumber].anchoredPosition.y) - (int)Mathf.Abs(contents[minContentNumber - 1].anchoredPosition.y);
                minContentCheckAhead = minContentNumber - 1;
            }
            else
            {
                // For example, on page 1 with pages at y 0, -800 and -1700, the step is 900.
                contentDistance = (int)Mathf.Abs(contents[minContentNumber + 1].anchoredPosition.y) - (int)Mathf.Abs(contents[minContentNumber].anchoredPosition.y);
                minContentCheckAhead = minContentNumber + 1;
            }
            Debug.Log(minContentNumber + " | " + minContentCheckAhead + " || " + contentDistance);
            //getting the distance between the middle point of the screen and the content object
            for (int i = 0; i < contents.Length; i++)
            {
                // World y is compared, so the result does not depend on the panel's current
                // offset.
                distance[i] = Mathf.Abs(center.transform.position.y - contents[i].transform.position.y);
            }
            //smallest distance
            float minDistance = Mathf.Min(distance);

            //check to see which content object has a distance closer to the minDistance.  This will help set it as the current content
            for (int a = 0; a < contents.Length; a++)
            {
                // On a tie, the later page wins.
                if (minDistance == distance[a])
                {
                    minContentNumber = a;
                }
            }

            //if dragging isn't active, lerp to the closest content
            if (!dragging)
            {
                LerpToContent((int)Mathf.Abs(contents[minContentNumber].anchoredPosition.y) - (int)Mathf.Abs(contents[0].anchoredPosition.y));
            }
        }
    }

    void LerpToContent(int position)
    {
        //lerp to the objects position.  close to pulling to an exact content snap position
        float newPosition = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 10);
        panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, newPosition);

        // Copying after the move keeps the dialogue layer aligned with the pages on every frame.
        dialoguePanel.anchoredPosition = panel.anchoredPosition;
    }

    //methods to use for putting it as a onMouseDown and OnMouseUp to pause scrolling while selecting an object

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
        UpdateCharacterInfo();
    }

    void UpdateCharacterInfo()
    {
    }
}
