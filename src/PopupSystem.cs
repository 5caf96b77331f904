using UnityEngine;

/// <summary>
/// Opens the game's popups. Each popup is a child object of this one, named after its Popups value
/// ("DailyBonus", "ReceiveReward", ...) and inactive until opened.
/// </summary>
public class PopupSystem : MonoBehaviour
{
	private static PopupSystem instance;

	public static PopupSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<PopupSystem>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The reward popup; DailyBonusDisplay waits until it is closed.
	/// </summary>
	public GameObject receivedReward
	{
		get
		{
			return Popup(Popups.ReceiveReward);
		}
	}

	public void Open(Popups popup)
	{
		Popup(popup).SetActive(true);
	}

	public bool CheckIfAnyIsPopupOn()
	{
		foreach (Transform popup in transform)
		{
			if (popup.gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	GameObject Popup(Popups popup)
	{
		return transform.Find(popup.ToString()).gameObject;
	}
}
