/*
 * Snaps a horizontally scrolling panel so the child closest to a center marker settles in the
 * middle. Update gathers the children of contentHolder once per enable, guarded by init. It then
 * measures the spacing between the first two children until that value is non-zero, and on the
 * next frame jumps the panel to the first item. After that, each frame it finds the child nearest
 * the center in world x and, unless StartDrag has set dragging, eases the panel toward that
 * child's slot. Subclasses override CheckIfInitialized and Initialize to wait for their loaders.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ScrollRectSnap : MonoBehaviour {

    //reference to the content panel
    public RectTransform panel; 
    //holder of content objects
    public Transform contentHolder; 
    //content that has the snap effect
    public RectTransform[] contents;
    //object that represents the center of the screen
    public RectTransform center; 
    //distance between the objects and the center point
    public float[] distance; 
    //bool that indicates whether it is scrolling or not
    public bool dragging; 
    //distance between the content
    public int contentDistance; 
    //number of content that is in the center
    public int minContentNumber; 

    /// <summary>
    /// Becomes true on the frame after contentDistance first becomes non-zero. Until then Update
    /// does no snapping.
    /// </summary>
    public bool contentDistanceCheck;
    public bool init;
    /// <summary>
    /// While true, the next ready Update places the panel on the first item before normal snapping
    /// starts.
    /// </summary>
    public bool forceLerp = true;

    public virtual void Initialize()
    {
        //assign content objects
        if (!init)
        {
            // Update later reads contents[0] and contents[1], so the holder needs at least two
            // children.
            contents = new RectTransform[contentHolder.childCount];
            for (int i = 0; i < contentHolder.childCount; i++)
            {
                contents[i] = contentHolder.GetChild(i).GetComponent<RectTransform>();
            }
            distance = new float[contents.Length];
            forceLerp = true;
            init = true;
        }
    }

    public virtual bool CheckIfInitialized()
    {
        return true;
    }

	public virtual void Update () {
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

            // *** BUG FIX: PLAYMAKER * ****
            // PlayMaker has an issue where it will recallibrate the component if it has a Awake() or OnEnable() function. 
            // So this is to force the lerp to go back to the start and fixes the issue where it starts in the center content holder instead of the left most.
            if (forceLerp)
            {
                Debug.Log("force lerping");
                minContentNumber = 0;
                // Slot n sits at -n × step, so slot 0 is x 0.
                panel.anchoredPosition = new Vector2(minContentNumber * -contentDistance, panel.anchoredPosition.y);
                forceLerp = false;
            }
            else
            {
                //getting the distance between the middle point of the screen and the content object
                for (int i = 0; i < contents.Length; i++)
                {
                    // World x is compared, so the result does not depend on the panel's current
                    // offset.
                    distance[i] = Mathf.Abs(center.transform.position.x - contents[i].transform.position.x);
                }
                //smallest distance
                float minDistance = Mathf.Min(distance);

                //check to see which content object has a distance closer to the minDistance.  This will help set it as the current content
                for (int a = 0; a < contents.Length; a++)
                {
                    // Exact equality is sound because minDistance is one of these values. On a
                    // tie, the later index wins.
                    if (minDistance == distance[a])
                    {
                        minContentNumber = a;
                    }
                }

                //if dragging isn't active, lerp to the closest content
                if (!dragging)
                {
                    // For example, item 2 with a step of 300 targets x -600.
                    LerpToContent(minContentNumber * -contentDistance);
                }
            }
        }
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

    //returns the middle content game object
    public GameObject GetCenterObject()
    {
        // The base check always passes. Subclasses return null here until their loader is ready.
        if(CheckIfInitialized())
            return contents[minContentNumber].gameObject;
        
        return null;
    }

    public int GetCenter()
    {
        return minContentNumber;
    }

    //resets variables prepping for lerp position
    void OnDisable()
    {
        contents = new RectTransform[0];
        distance = new float[0];
        init = false;
    }
}
