/*
 * Horizontal axis rules for the InfiniteScroll base: sizes come from minimum width, positions from
 * x, and offsets are negated so content moves leftward.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteHorizontalScroll : InfiniteScroll
{
    protected override float GetSize(RectTransform item)
    {
        // One step is item width plus the gap after it. For example, a width of 200 and a spacing
        // of 10 give 210.
        float contentSpacing = content.GetComponent<HorizontalLayoutGroup>().spacing;
        return item.GetComponent<LayoutElement>().minWidth + contentSpacing;

    }

    protected override float GetDimension(Vector2 vector)
    {
        return vector.x;
    }

    protected override Vector2 GetVector(float value)
    {
        return new Vector2(-value, 0);
    }

    protected override float GetPos(RectTransform item)
    {
        return -item.localPosition.x - content.localPosition.x;
    }

    protected override int OneOrMinusOne()
    {
        return -1;
    }

}
