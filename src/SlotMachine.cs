/*
 * Runs a slot machine that grants at most one prize per opening. OnEnable loads the SlotEntry
 * prefabs from Resources, appends priceNone, resets the reel and shows two random icons. SpinIt
 * starts AnimateSlotMachine, which sets spin after a short delay. Update then scrolls the panel
 * down, wrapping and redrawing the prize each time it passes one panel height, until time reaches
 * 60 and the panel reaches the end. FinishedSpinning then awards winResult and shows the close
 * button. SlotMachineActive is true while the machine is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One prize. GetPrice on playerUpgrade gives the amount granted, and rarity is the 0 to 1
/// threshold Randomizer compares against.
/// </summary>
[System.Serializable]
public class SlotEntry : MonoBehaviour
{
	public PlayerUpgrade playerUpgrade;
	public Sprite icon;
	public BuyableItemType itemType;

	[Range(0, 1)]
	public float rarity;
}

public class SlotMachine : MonoBehaviour
{
	private bool rewarded = false;

	public SlotEntry priceNone;
	public SlotEntry[] slotEntries;
	public GameObject backSparkle;

	public Animator policeLight;
	public Image handleBarImage;

	public Image[] spinPanels = new Image[2];

	public Button button;
	public Text displayText;
	public GameObject closeButton, tapAnywhereText;
	public RectTransform panel;

	/// <summary>
	/// SpinIt resets it to half the panel height. Update shrinks it every frame, with a floor of 2.
	/// </summary>
	private float spinnerSpeed = 100;
	/// <summary>
	/// Scales unscaled seconds into spin time, so 60 units take 4 s of real time.
	/// </summary>
	private float elapsingSpeed = 15;
	private float newPositionY;

	private Vector2 originalPosition;
	private Vector2 newPosition;

	public AudioClip youGetVoice;
	public AudioClip coinsVoice;
	public AudioClip energyVoice;
	public AudioClip nothingVoice;

	/// <summary>
	/// Index into slotEntries of the prize. It is redrawn on every wrap before time 60, so the last
	/// draw is the one awarded.
	/// </summary>
	private int winResult = 0;
	private bool spin = false;
	private float elapsedTime;
	private Vector2 newPos;
	private bool handleBarAnimating = false;
	/// <summary>
	/// Static, so other code can see whether any slot machine is open.
	/// </summary>
	public static bool SlotMachineActive = false;

	void OnEnable()
	{
		Object[] ObjectPackages = Resources.LoadAll("Upgrades/Misc/SLOTMACHINE");

		// One extra slot holds priceNone at the end, which is Randomizer's fallback.
		slotEntries = new SlotEntry[ObjectPackages.Length + 1];

		for (int i = 0; i < ObjectPackages.Length; i++)
		{
			// Each loaded asset is cast to GameObject; any other asset type under that path
			// throws.
			slotEntries[i] = ((GameObject) ObjectPackages[i]).GetComponent<SlotEntry>();
		}
		slotEntries[slotEntries.Length - 1] = priceNone;

		SlotMachineActive = true;

		// A reopened machine starts over from the state of its first opening: not yet rewarded, the
		// reel back at rest (y 0, as Update puts it), sparkle and close button hidden.
		rewarded = false;
		spin = false;
		elapsedTime = 0;
		newPositionY = 0;
		panel.localPosition = new Vector2(panel.localPosition.x, newPositionY);
		backSparkle.SetActive(false);
		closeButton.SetActive(false);
		tapAnywhereText.SetActive(true);

        originalPosition = panel.localPosition;
		// The reel end point is one panel height below the start. Example: start y 0 and height
		// 200 give a target of y -200.
		newPosition = new Vector2(originalPosition.x, originalPosition.y - panel.rect.height);
		spinPanels[0].sprite = slotEntries[Randomizer()].icon;
		spinPanels[1].sprite = slotEntries[Randomizer()].icon;
		button.interactable = true;
		handleBarAnimating = false;
	}

	void OnDisable()
	{
		SlotMachineActive = false;
	}

	public void SpinIt()
	{
		displayText.text = string.Empty;
		// Once rewarded, spinning is refused until the machine is enabled again; the text is still
		// cleared.
		if (rewarded)
			return;

		// Example: a height of 200 gives a starting step of 100 units per frame.
		spinnerSpeed = panel.rect.height / 2;
		newPos = originalPosition;
		StartCoroutine(AnimateSlotMachine());
	}

	IEnumerator AnimateSlotMachine()
	{
		yield return new WaitForSeconds(0.2f);

		if(MusicPlayer.current)
			MusicPlayer.current.SetAlertMusic("Slotmachine", false);

		spin = true;

		if(youGetVoice)
			UIAudioLibrary.PlayVoiceClip(youGetVoice);

		//Play the police lights
		policeLight.Play("PoliceLight");
	}

	private void FinishedSpinning()
	{
		backSparkle.SetActive(true);
		policeLight.Play("PoliceLightStop");
		//Back to original position

		GetComponent<Animator>().Play("SlotMachineNormalState");

		AwardItem();

		// A None entry shows the consolation text. Any other entry shows its amount with group
		// separators, e.g. a price of 1500 on Coins reads (+1,500) Coins with comma grouping.
		if(slotEntries[winResult].itemType == BuyableItemType.None)
		{
			displayText.text = "Nothing.\nBetter luck next time!";
			UIAudioLibrary.PlayVoiceClip(nothingVoice);
		}
		else
		{
			displayText.text = "(+" + string.Format("{0:N0}", slotEntries[winResult].playerUpgrade.GetPrice()) + ") " + slotEntries[winResult].itemType.ToString();
		}

		tapAnywhereText.SetActive(false);
		closeButton.SetActive(true);
	}

	void Update()
	{
		if(spin)
		{

			//Continiously spin ALL the things!
			if (elapsedTime < 60 || !CheckIfCentered(newPos, newPosition))
			{
				//if close to winning panel, then slow down
				if (elapsedTime < 57)
				{
					newPositionY += Time.unscaledDeltaTime + (spinnerSpeed * 2);


				}
				else
				{
					newPositionY += Time.unscaledDeltaTime + spinnerSpeed;
				}

				newPos.y = -newPositionY;
				panel.localPosition = newPos;
				// Speed loses a fraction deltaTime of itself each frame; at 60 fps, 100 drops to
				// about 98.3.
				spinnerSpeed = spinnerSpeed - (Time.unscaledDeltaTime * spinnerSpeed);

				if (spinnerSpeed <= 2)
				{
					spinnerSpeed = 2;
				}

				elapsedTime += Time.unscaledDeltaTime * elapsingSpeed;

				if (elapsedTime >= 60)
				{
					// From time 60 on, reaching the end no longer wraps. The panel stays there
					// with the current winResult icon in the second slot, and the next Update ends
					// the spin.
					if (CheckIfCentered(newPos, newPosition))
					{
						spinPanels[0].sprite = spinPanels[1].sprite;
						spinPanels[1].sprite = slotEntries[winResult].icon;
					}
				}
				else
				{
					if (CheckIfCentered(newPos, newPosition))
					{
						// Wrap: the reel returns to y 0, the second icon moves to the first slot,
						// and a new prize is drawn for the second slot.
						newPositionY = 0;
						panel.localPosition = new Vector2(panel.localPosition.x, newPositionY);
						winResult = Randomizer();
						spinPanels[0].sprite = spinPanels[1].sprite;
						spinPanels[1].sprite = slotEntries[winResult].icon;
					}
				}
			}
			else
			{

				FinishedSpinning();
				spin = false;
			}
		}
	}
	private bool CheckIfCentered(Vector2 posA, Vector2 posB)
	{
		// Compares magnitudes. With height 200, the end counts as reached once the panel has moved
		// 200 or more downward.
		if (Mathf.Abs(posA.y) >= Mathf.Abs(posB.y))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Draws r in 0 to 1 and returns the first entry, in load order, whose rarity is at most r; if
	/// none qualifies it returns the last entry. Example: rarities 0.9 and 0.3 with r 0.5 give
	/// index 1, r 0.95 gives 0, and r 0.1 gives priceNone.
	/// </summary>
	private int Randomizer()
	{
		float randomValue = Random.Range(0f, 1f);

        for (int i = 0; i < slotEntries.Length; i++)
        {
            if (slotEntries[i].rarity <= randomValue)
            {
                return i;
            }
        }

		return slotEntries.Length-1;
	}

	private void AwardItem()
	{
		// Coins and Energy grant the entry's price as the amount. Any other type grants nothing
		// but still marks the machine rewarded.
		switch (slotEntries[winResult].itemType)
		{
			case BuyableItemType.Coins: PlayerInfo.Instance.AddBreadCurrency(slotEntries[winResult].playerUpgrade.GetPrice()); UIAudioLibrary.PlayVoiceClip(coinsVoice); break;
			case BuyableItemType.Energy: LifeSystem.Instance.AddLife(slotEntries[winResult].playerUpgrade.GetPrice()); UIAudioLibrary.PlayVoiceClip(energyVoice); break;
			default: break;
		}

		rewarded = true;
	}

	public void DragAndRelease()
	{
		// handleBarAnimating is cleared only in OnEnable, so the handle animates once per opening.
		if (!handleBarAnimating)
		{
			handleBarAnimating = true;
			button.interactable = false;
			StartCoroutine(HandleBarAnimation());
		}
	}

	IEnumerator HandleBarAnimation()
	{
		GetComponent<Animator>().Play("SlotMachineNormalState");
		// Squashes the handle over about 0.4 s and switches the machine animator to its touch
		// state at the lowest point.
		handleBarImage.transform.localScale = new Vector2(1, 1);
		yield return new WaitForSeconds(0.15f);
		handleBarImage.transform.localScale = new Vector2(1.1f, 0.5f);
		yield return new WaitForSeconds(0.1f);
		handleBarImage.transform.localScale = new Vector2(1.2f, 0.2f);
		GetComponent<Animator>().Play("SlotMachineTouch");
		yield return new WaitForSeconds(0.05f);
		handleBarImage.transform.localScale = new Vector2(1.1f, 0.5f);
		yield return new WaitForSeconds(0.1f);
		handleBarImage.transform.localScale = new Vector2(1f, 1f);
	}

	public void ShowEndscreen()
	{
		// Clears the static reward flag before opening the endscreen.
		EndscreenEnable.rewardSlotMachine = false;
		EndscreenEnable.Instance.Open();
	}
}
