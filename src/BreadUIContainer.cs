/*
 * Shows a bread's name and image, and on each frame turns the name label and the equipped marker
 * on only while this container has exactly one child.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreadUIContainer : MonoBehaviour {
    public Bread data;
    public Text text;
    public Image image;
    public GameObject equippedState;
    public void LoadData()
    {
        text.text = data.itemname;
        image.sprite = data.image;
    }

	// Update is called once per frame
	void Update () 
	{
        // Counts every direct child, so a second child of any kind hides both the label and the
        // marker.
        if (transform.childCount == 1)
        {
            text.gameObject.SetActive(true);
            equippedState.SetActive(true);
        }
        else
        {
            text.gameObject.SetActive(false);
            equippedState.SetActive(false);
        }
	}
}
