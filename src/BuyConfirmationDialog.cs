using UnityEngine;

/// <summary>
/// The buy confirmation popup. Load keeps the item's BuyScript; Confirm runs the purchase
/// (BuyScript.Buy(false)) and closes the popup.
/// </summary>
public class BuyConfirmationDialog : MonoBehaviour
{
	private static BuyConfirmationDialog instance;

	private BuyScript buyScript;

	public static BuyConfirmationDialog Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<BuyConfirmationDialog>();
			}
			return instance;
		}
	}

	public void Load(GameObject item, BuyScript buyScript)
	{
		this.buyScript = buyScript;
	}

	public void Confirm()
	{
		buyScript.Buy(false);
		gameObject.SetActive(false);
	}
}
