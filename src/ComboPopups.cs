/*
 * A reusable popup that picks a random sprite, picture or text each time ComboShow restarts it. An
 * ended flag tracks whether it is still running. ComboEnded and ComboEndedDontDisable set that
 * flag and start the chained popupAfter if it is not already active; only ComboEnded also hides
 * the popup, its companion object and its pictures.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboPopups : MonoBehaviour {

    public SpriteRandomizer spriteRandomizer;
	public Image randomizeImage;
	public Sprite[] images;
	public Text[] miscTexts;
    public Text textTimeBonus;
    public Text randomizeText;
    public string[] text;
    public GameObject[] randomizeImages;
    public GameObject timedBreadImage, closeCallImage, allInOne, twoInOne, threeInOne;


    public GameObject showWithObject;
	/// <summary>
	/// Starts true, so a popup that was never shown reads as finished to HasEnded.
	/// </summary>
	bool ended = true;
    public ComboPopups popupAfter;

    public bool IsOrderCompletePopup;

    public bool HasEnded()
	{
		return ended;
	}
    public void ResetImages()
    {
        foreach (GameObject image in randomizeImages)
        {
            image.gameObject.SetActive(false);
        }

        if (timedBreadImage != null)
        {
            timedBreadImage.gameObject.SetActive(false);
        }

        if (closeCallImage != null)
        {
            closeCallImage.gameObject.SetActive(false);
        }

        if(allInOne != null)
        {
            allInOne.SetActive(false);
        }

        if(twoInOne != null)
        {
            twoInOne.SetActive(false);
        }

        if(threeInOne != null)
        {
            threeInOne.SetActive(false);
        }
    }
	/// <summary>
	/// When randomizeImages has entries, one is shown at random and randomizeText is left alone;
	/// otherwise a random string from text is used.
	/// </summary>
	public void ComboShow() {
       
        if (spriteRandomizer != null)
        {
            spriteRandomizer.Awake();
            spriteRandomizer.spriteRenderer.transform.localScale = Vector3.zero;
        }
		if(randomizeImage != null && images.Length > 0) {
			randomizeImage.sprite = images[Random.Range(0, images.Length)];
		}

        if(randomizeImages.Length > 0)
        {
            ResetImages();

            randomizeImages[Random.Range(0, randomizeImages.Length)].gameObject.SetActive(true);
        }
        else if(randomizeText != null && text.Length > 0) {
            randomizeText.text = text[Random.Range(0, text.Length)] ;
		}
	
			// An already active popup is switched off and on again to restart it, with
			// textTimeBonus shown; a popup shown from inactive has textTimeBonus hidden.
			if (gameObject.activeSelf) {
				if (textTimeBonus != null)
					textTimeBonus.gameObject.SetActive (true);
				gameObject.SetActive (false);
			} else {
				if (textTimeBonus != null)
					textTimeBonus.gameObject.SetActive (false);
			}

		if(showWithObject != null)
			showWithObject.SetActive(true);

		gameObject.SetActive(true);
        ended = false;
	}

	public void ComboEndedDontDisable() {
		ended = true;
		if(popupAfter != null)
		if(!popupAfter.gameObject.activeSelf)
			popupAfter.ComboShow();
	}

	public void ComboEnded() {
        ended = true;

        if(popupAfter != null)
        if (!popupAfter.gameObject.activeSelf)
            popupAfter.ComboShow();
		
        gameObject.SetActive (false);
		if(showWithObject != null)
			showWithObject.SetActive(false);
        ResetImages();
    }
}
