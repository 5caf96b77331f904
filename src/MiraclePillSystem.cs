using UnityEngine;

// The player's stock of miracle pills, kept in PlayerPrefs: the item store adds them, and a
// revive screen uses one.
public static class MiraclePillSystem
{
	public static void AddQuantity(int amount)
	{
		PlayerPrefs.SetInt("MiraclePills", PlayerPrefs.GetInt("MiraclePills") + amount);
		PlayerPrefs.Save();
	}

	// Takes one pill if there is one; false when there is none left.
	public static bool UsePill()
	{
		int quantity = PlayerPrefs.GetInt("MiraclePills");
		if (quantity <= 0)
		{
			return false;
		}
		PlayerPrefs.SetInt("MiraclePills", quantity - 1);
		PlayerPrefs.Save();
		return true;
	}
}
