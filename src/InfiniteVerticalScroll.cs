/*
 * Vertical axis rules for the InfiniteScroll base: sizes come from minimum height, positions from
 * y, and offsets keep their sign, unlike the horizontal case.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteVerticalScroll : InfiniteScroll
{
    protected override float GetSize(RectTransform item)
    {
        // One step is item height plus the gap after it. For example, a height of 80 and a spacing
        // of 5 give 85.
        float contentSpacing = content.GetComponent<VerticalLayoutGroup>().spacing;
        return item.GetComponent<LayoutElement>().minHeight + contentSpacing;

    }

    protected override float GetDimension(Vector2 vector)
    {
        return vector.y;
    }

    protected override Vector2 GetVector(float value)
    {
        return new Vector2(0, value);
    }

    protected override float GetPos(RectTransform item)
    {
        return item.localPosition.y + content.localPosition.y;
    }

    protected override int OneOrMinusOne()
    {
        return 1;
    }

}
