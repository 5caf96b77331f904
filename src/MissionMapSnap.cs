/*
 * Snaps a horizontally paged panel to the page nearest a centre marker. Each frame it measures how
 * far each child is from the centre and picks the closest one. When no drag is active, it eases
 * the panel toward that page's offset. StartDrag and EndDrag must be wired to drag events, because
 * the easing otherwise fights the user's drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionMapSnap : MonoBehaviour
{
    public RectTransform panel;
    public Transform contentHolder;
    public RectTransform[] contents;
    public RectTransform center;

    private float[] distance;
    private bool dragging = false;
    private int contentDistance; // Distance between contents
    private int minContentNumber; // Which content that is closest to the center

    // Use this for initialization
    void Start()
    {
        contents = new RectTransform[contentHolder.childCount];
        for (int i = 0; i < contentHolder.childCount; i++)
        {
            contents[i] = contentHolder.GetChild(i).GetComponent<RectTransform>();
        }
        int contentLength = contents.Length;
        distance = new float[contentLength];
        // The page spacing comes from the first two children only, is cut to whole units, and
        // needs at least two children.
        contentDistance = (int)Mathf.Abs(contents[1].GetComponent<RectTransform>().anchoredPosition.x) -
                   (int)Mathf.Abs(contents[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - contents[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);
        for (int i = 0; i < contents.Length; i++)
        {
            // On a tie, the later index wins because the loop keeps overwriting.
            if (minDistance == distance[i])
            {
                minContentNumber = i;
            }
        }

        if (!dragging)
        {
            // With a spacing of 800, page 2 targets an x of -1600.
            LerpToContent(minContentNumber * -contentDistance);
        }
    }
    void LerpToContent(int position)
    {
        // Each frame the panel closes deltaTime × 10 of the remaining gap, which is about a sixth
        // of it at 60 fps.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }
}
