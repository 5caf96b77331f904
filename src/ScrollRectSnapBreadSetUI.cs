/*
 * Snap scroller for bread sets that waits for its BreadSetLoader and snaps only children carrying
 * BreadSetUI, rebuilding that list on every readiness check.
 */
using UnityEngine;

public class ScrollRectSnapBreadSetUI : ScrollRectSnap {

    //reference to the bread set loader
    public BreadSetLoader loader;

    public override bool CheckIfInitialized()
    {
        if (loader.initialized)
        {
            Initialize();
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void Initialize()
    {
        // Two passes over the children: the first counts matches to size the array, and the second
        // fills it, so indices follow sibling order among BreadSetUI children only.
        int contentCount = 0;
        foreach (RectTransform child in contentHolder)
        {
            if(child.GetComponent<BreadSetUI>()) //only gets the necessary content. This is to omit buttons utilizing a re-positioner
            {
                contentCount++;
            }
        }

        contents = new RectTransform[contentCount];
        contentCount = 0;
        foreach (RectTransform child in contentHolder)
        {
            if (child.GetComponent<BreadSetUI>()) //only gets the necessary content. This is to omit buttons utilizing a re-positioner
            {
                contents[contentCount] = child;
                contentCount++;
            }
        }

        distance = new float[contents.Length];
    }

}
