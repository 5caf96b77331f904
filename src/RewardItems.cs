using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward popup's content: shows the amount of coins just received.
/// </summary>
public class RewardItems : MonoBehaviour
{
	private static RewardItems instance;

	public Text amountText;

	public static RewardItems Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<RewardItems>();
			}
			return instance;
		}
	}

	public void SetReward(int amount)
	{
		amountText.text = ScoreText.ScoreConvertMoney(amount);
	}
}
