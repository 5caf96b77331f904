/*
 * Each frame, resizes the scroll content's height so the extendTo target can be scrolled to the
 * middle of the view. The height is the vertical gap between the ScrollRect's content and the
 * target, measured in the scroll rect's local space, plus the allowance from
 * AddHeightToCenterObject. Width is left unchanged.
 */
using UnityEngine;

public class ScrollContentExtender : MonoBehaviour {

    public Canvas canvas;

    public RectTransform scrollRect;
    public RectTransform scrollContent;
    public RectTransform extendFrom; //the start point of extention
    public RectTransform extendTo; //the end point of extention


    // Use this for initialization
    void Start () {
        ExtendScrollContent(extendTo);
    }
	
	// Update is called once per frame
	void Update () {
        ExtendScrollContent(extendTo);
    }

    public void ExtendScrollContent(Transform newExtendTo)
    {
        extendTo = newExtendTo.GetComponent<RectTransform>(); //sets the end point of the extention
        Extend(GetDifference); //extends the content
    }

    void Extend(float diff)
    {
        //extends the vertical for now. may need more logic for accounting for the dimension orientation of the scrollrect
        scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, GetDifference + AddHeightToCenterObject(extendTo));
    }

    float GetDifference
    {
        get
        {
            //grabs the distance between the start and end points
            return Mathf.Abs(scrollRect.transform.InverseTransformPoint(scrollRect.GetComponent<UnityEngine.UI.ScrollRect>().content.position).y - scrollRect.transform.InverseTransformPoint(extendTo.position).y); 
        }
    }

    float AddHeightToCenterObject(RectTransform extendTo)
    {
        //makes sure the end point is at the center of the content view
        return Screen.height - extendTo.sizeDelta.y + (extendTo.sizeDelta.y / 2);
    }

}
