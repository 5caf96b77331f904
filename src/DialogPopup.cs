/*
 * Fills a dialog's two headers and message and sets its icon: imageId -1 hides it, 0 shows the
 * first sprite, and other values leave it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPopup : MonoBehaviour
{
	public Text header;
	public Text messageHeader;
	public Text message;
	public Image icon;

	public Sprite[] icons;


	private int menuNumber;

	public void UpdateDialog(string h1, string h2, string span, int imageId)
	{
		header.text = h1;
		messageHeader.text = h2;
		message.text = span;

		switch(imageId)
		{
			case -1: icon.gameObject.SetActive(false); break;
			case 0: icon.gameObject.SetActive(true); icon.sprite = icons[0]; break;
		}
	}
}
