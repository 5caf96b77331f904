/*
 * Cycles a ScrollRect through several content panels, showing one at a time and naming it on a
 * toggle label. Each ChangeContent call hides the current panel, advances the index with
 * wraparound, makes the next panel the ScrollRect's content and resets scroll position and
 * velocity. It also turns BreadUI.allowClickDrag on for panel 1 and off for panel 0.
 */
using UnityEngine;

public class ScrollContentChange : MonoBehaviour {
    public UnityEngine.UI.ScrollRect  scrollRect;
    public RectTransform[] contents;
    public UnityEngine.UI.Text toggleText;
    int index = 0;

    void OnEnable()
    {
        // Setting 1 and then calling ChangeContent hides panel 1 and shows panel 2, or panel 0
        // when only two panels exist.
        index = 1;
        ChangeContent();
        scrollRect.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, 0);
    }

    public void ChangeContent()
    {
        //resets current scroll
        scrollRect.normalizedPosition = new Vector2(0, 1);
        scrollRect.velocity = new Vector2(0,0);

        //deactivates current scrolled view
        contents[index].gameObject.SetActive(false);

        //updates index and pulls next content
        index++;
        if (index >= contents.Length)
            index = 0;
        scrollRect.content = contents[index];
        contents[index].gameObject.SetActive(true);

        //updates toggle text with the object name
        toggleText.text = contents[index].transform.name;

        if(index == 1)
        {
            BreadUI.allowClickDrag = true;
        }
        else if(index == 0)
        {
            BreadUI.allowClickDrag = false;
        }

        //resets content
        scrollRect.normalizedPosition = new Vector2(0, 1);
        scrollRect.velocity = new Vector2(0, 0);
        scrollRect.content.anchoredPosition = new Vector2(0, 0);
    }
}
