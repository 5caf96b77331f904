/*
 * Keeps the player's saved progress and settings in PlayerPrefs: currency, current mission and
 * character, equipped bread set, daily bonus timing, unlocks, stars per mission and the versus
 * characters. The properties hold no fields of their own: each get reads PlayerPrefs, and each
 * write calls Save right after setting the key. Currency changes also feed CurrencyUI's count-up.
 * Lives are read and bought through LifeSystem.Instance.
 */
using UnityEngine;
using System;

public class PlayerInfo : MonoBehaviour
{
	protected static PlayerInfo instance;

	public static PlayerInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<PlayerInfo>();
			}
			return instance;
		}
	}

	/// <summary>
	/// When Instance has already been found by a scene search, Awake leaves it as it is.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	// [-1] Init, [0] FirstPlay, [1] FirstMenu, [2] NormalPlay
	public static int PlayerPlayStatus
	{
		get { return PlayerPrefs.GetInt("PlayerPlayStatus", 0); }
		set { SaveInt("PlayerPlayStatus", value); }
	}

	public int PlayerBreadCurrency
	{
		get { return PlayerPrefs.GetInt("PlayerBreadCurrency", 0); }
		// Only ChangeBreadCurrency writes the balance, reached from Pay and AddBreadCurrency.
		private set { SaveInt("PlayerBreadCurrency", value); }
	}

	public int PlayerCurrentMission
	{
		get { return PlayerPrefs.GetInt("PlayerCurrentMission", 0); }
		set { SaveInt("PlayerCurrentMission", value); }
	}

	public int PlayerCharacter
	{
		get { return PlayerPrefs.GetInt("PlayerCharacter", 0); }
		set { SaveInt("PlayerCharacter", value); }
	}

	public int BreadSetID
	{
		get { return PlayerPrefs.GetInt("BreadSetID", 0); }
		set { SaveInt("BreadSetID", value); }
	}

	// The six equipped bun ids, kept as "0,1,2,3,4,5"; every read and write is a copy.
	public int[] BreadSetArray
	{
		get
		{
			// With no saved key, the default string parses to [0,1,2,3,4,5]. A stored entry that
			// is not an integer makes int.Parse throw.
			string[] ids = PlayerPrefs.GetString("BreadSetArray", "0,1,2,3,4,5").Split(',');
			int[] buns = new int[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				buns[i] = int.Parse(ids[i]);
			}
			return buns;
		}
		set
		{
			PlayerPrefs.SetString("BreadSetArray", string.Join(",", value));
			PlayerPrefs.Save();
		}
	}

	// Next time the daily bonus can be collected; never set means since today's start.
	public DateTime DailyBonusTime
	{
		get
		{
			if (!PlayerPrefs.HasKey("DailyBonusTime"))
			{
				return DateTime.Today;
			}
			// FromBinary reverses the ToBinary number that the setter stores as a string.
			return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("DailyBonusTime")));
		}
		set
		{
			PlayerPrefs.SetString("DailyBonusTime", value.ToBinary().ToString());
			PlayerPrefs.Save();
		}
	}

	public int DailyBonusCounter
	{
		get { return PlayerPrefs.GetInt("DailyBonusCounter", 0); }
		set { SaveInt("DailyBonusCounter", value); }
	}

	public bool isCPUplayer
	{
		get { return PlayerPrefs.GetInt("IsCPUPlayer", 0) == 1; }
		set { SaveInt("IsCPUPlayer", value ? 1 : 0); }
	}

	// Missions up to this id are open; mission 0 is open from the start.
	int LatestMission
	{
		get { return PlayerPrefs.GetInt("LatestMission", 0); }
		set { SaveInt("LatestMission", value); }
	}

	public bool Pay(int price)
	{
		// A price above the balance fails and charges nothing; a price of 30 against 100 leaves
		// 70.
		if (PlayerBreadCurrency < price)
		{
			return false;
		}
		ChangeBreadCurrency(PlayerBreadCurrency - price);
		return true;
	}

	public void AddBreadCurrency(int amount)
	{
		ChangeBreadCurrency(PlayerBreadCurrency + amount);
	}

	// Saves the new balance and has CurrencyUI count from the old one to it.
	void ChangeBreadCurrency(int newAmount)
	{
		// The old balance must be read before the write below, because PlayerBreadCurrency returns
		// the new amount after it.
		CurrencyUI.currentMoneyDisplay = PlayerBreadCurrency;
		CurrencyUI.moneyAfterAdding = newAmount;
		PlayerBreadCurrency = newAmount;
		CurrencyUI.updateCurrencyDisplay = true;
	}

	// The first avatar and bread set (index 0) are owned from the start.
	public bool CheckIfUnlocked(UnlockableItemType type, int index)
	{
		// Keys take the form Unlocked_<type>_<index>, so each item type and index has its own
		// flag.
		return PlayerPrefs.GetInt("Unlocked_" + type + "_" + index, index == 0 ? 1 : 0) == 1;
	}

	public void Unlock(UnlockableItemType type, int value)
	{
		SaveInt("Unlocked_" + type + "_" + value, 1);
	}

	public int GetStarsAchievedOnMission(int missionId)
	{
		return PlayerPrefs.GetInt("MissionStars_" + missionId, 0);
	}

	public void SetStarsAchivedOnMission(int missionId, int stars)
	{
		SaveInt("MissionStars_" + missionId, stars);
	}

	public bool CheckIfMissionLocked(int missionId)
	{
		// With LatestMission at 3, missions 0 to 3 are open and mission 4 is locked.
		return missionId > LatestMission;
	}

	public bool CheckIfMissionIsLatest(int missionId)
	{
		return missionId == LatestMission;
	}

	public void UnlockMission(int missionId)
	{
		// The mark only moves up, so replaying an earlier mission never locks later ones again.
		if (missionId > LatestMission)
		{
			LatestMission = missionId;
		}
	}

	public bool CanPlay(int lifeRequirement)
	{
		// The life count comes from LifeSystem.Instance, so a LifeSystem must exist in the scene.
		return LifeSystem.Instance.GetCurrentLives() >= lifeRequirement;
	}

	public void Buy(BuyableItemType type, int amount)
	{
		// Any other item type matches no case and changes nothing.
		switch (type)
		{
			case BuyableItemType.Coins:
				AddBreadCurrency(amount);
				break;
			case BuyableItemType.Energy:
				LifeSystem.Instance.AddLife(amount);
				break;
		}
	}

	public void SetVSPlayer1Character(int index)
	{
		SaveInt("VSPlayer1Character", index);
	}

	public void SetVSPlayer2Character(int index)
	{
		SaveInt("VSPlayer2Character", index);
	}

	public int GetVSPlayer1Character()
	{
		return PlayerPrefs.GetInt("VSPlayer1Character", 0);
	}

	public int GetVSPlayer2Character()
	{
		return PlayerPrefs.GetInt("VSPlayer2Character", 0);
	}

	static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
