/*
 * Base of the endless scroll lists, on the ScrollRect object. Each time the ScrollRect reports a move,
 * an item whose position lies more than one step beyond an edge of the view (the content's parent) is
 * put at the other end of the content, and the content is moved back by that step, so the items seen
 * stay where they were and the list never runs out. The subclasses give the axis: an item's step (size
 * plus the layout's spacing), an item's position in the view measured toward the start (left, or up),
 * a vector's component on the axis, a length as a vector toward the start, and the sign that turns a
 * position on the axis into one measured toward the start.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class InfiniteScroll : MonoBehaviour
{
    protected RectTransform content;
    RectTransform view;

    protected abstract float GetSize(RectTransform item);

    protected abstract float GetDimension(Vector2 vector);

    protected abstract Vector2 GetVector(float value);

    protected abstract float GetPos(RectTransform item);

    protected abstract int OneOrMinusOne();

    void Start()
    {
        ScrollRect scrollRect = GetComponent<ScrollRect>();
        content = scrollRect.content;
        view = (RectTransform)content.parent;
        scrollRect.onValueChanged.AddListener(OnScroll);
    }

    void OnScroll(Vector2 position)
    {
        // The view's start and end edges, measured as GetPos measures.
        float start = GetDimension(view.rect.center) * OneOrMinusOne() + GetDimension(view.rect.size) / 2;
        float end = start - GetDimension(view.rect.size);

        RectTransform first = (RectTransform)content.GetChild(0);
        RectTransform last = (RectTransform)content.GetChild(content.childCount - 1);
        if (GetPos(first) > start + GetSize(first))
        {
            // The layout moves the other items one step toward the start, so the content moves one
            // step back.
            first.SetAsLastSibling();
            content.localPosition -= (Vector3)GetVector(GetSize(first));
        }
        else if (GetPos(last) < end - GetSize(last))
        {
            last.SetAsFirstSibling();
            content.localPosition += (Vector3)GetVector(GetSize(last));
        }
    }
}
