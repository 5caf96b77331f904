/*
 * Loads the avatar and bread-set catalogues from Resources, sorted by their index, along with the
 * player's solo and versus characters and equipped buns chosen through PlayerInfo. Awake fills
 * these in a fixed order: bread sets, then the avatar catalogue, then the characters, then the
 * buns. Equip methods write the choice to PlayerInfo. EquipAvatar reloads the characters itself,
 * but EquipBreadSet does not reload UserBread, so UserLoadBreadset must follow it. Instance falls
 * back to searching the scene when no AssetList has registered.
 */
using UnityEngine;

public class AssetList : MonoBehaviour
{
	protected static AssetList instance;

	// Catalogue, in index order: avatar[i].index == i, breadSet[i].index == i.
	public Avatar[] avatar;
	public BreadSet[] breadSet;

	// The equipped buns, in the order of PlayerInfo.BreadSetArray.
	public Bread[] UserBread;

	public Avatar SoloUserCharacter;
	public Avatar VersusUserCharacter_1;
	public Avatar VersusUserCharacter_2;

	public Trophy CurrentMissionCustomer;

	public static AssetList Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<AssetList>();
			}
			return instance;
		}
	}

	public int UserBreadSetID
	{
		get { return PlayerInfo.Instance.BreadSetID; }
	}

	void Awake()
	{
		// Only the first AssetList becomes the instance, but every copy still loads its own lists
		// below.
		if (instance == null)
		{
			instance = this;
		}
		breadSet = Resources.LoadAll<BreadSet>("BreadSets");
		System.Array.Sort(breadSet, (a, b) => a.index.CompareTo(b.index));
		LoadAllAvatar();
		UserLoadCharacters();
		LoadBreadSetArray();
	}

	public void LoadAvatar()
	{
		SoloUserCharacter = LoadCharacter(PlayerInfo.Instance.PlayerCharacter);
	}

	public void LoadAllAvatar()
	{
		avatar = Resources.LoadAll<Avatar>("Characters");
		System.Array.Sort(avatar, (a, b) => a.index.CompareTo(b.index));
	}

	public void DestroyAvatar()
	{
		avatar = new Avatar[0];
	}

	public void LoadBreadSetArray()
	{
		int[] buns = PlayerInfo.Instance.BreadSetArray;
		UserBread = new Bread[buns.Length];
		for (int i = 0; i < buns.Length; i++)
		{
			// A bun id with no asset at that path leaves a null entry in UserBread.
			UserBread[i] = Resources.Load<Bread>("Breads/bun " + buns[i]);
		}
	}

	public void UserLoadBreadset()
	{
		LoadBreadSetArray();
	}

	public void UserLoadCharacters()
	{
		LoadAvatar();
		VersusUserCharacter_1 = LoadCharacter(PlayerInfo.Instance.GetVSPlayer1Character());
		VersusUserCharacter_2 = LoadCharacter(PlayerInfo.Instance.GetVSPlayer2Character());
	}

	public void EquipBreadSet(int[] bunsID)
	{
		PlayerInfo.Instance.BreadSetArray = bunsID;
	}

	// As the shop's equip: the characters reloaded and the avatar tiles refreshed.
	public void EquipAvatar(int index)
	{
		PlayerInfo.Instance.PlayerCharacter = index;
		UserLoadCharacters();
		foreach (AvatarUI a in FindObjectsOfType<AvatarUI>())
		{
			a.UpdatePanel();
		}
	}

	public void Unlock(UnlockableItemType type, int index)
	{
		PlayerInfo.Instance.Unlock(type, index);
	}

	public void LoadCurrentMissionCustomer(int customerId)
	{
		CurrentMissionCustomer = Resources.Load<Trophy>("Customers/Customer " + customerId);
	}

	// Raises the "Skill_<name>" level that PuzzleUpgradeSystem and UpgradeUI read, up to maxLevel.
	public void UpgradeSkill(string upgradeName, int maxLevel)
	{
		// An unset key counts as 0, so the first call stores 1; with maxLevel 3 and 3 already
		// stored, 4 is clamped back to 3.
		int level = PlayerPrefs.GetInt("Skill_" + upgradeName, 0) + 1;
		if (level > maxLevel)
		{
			level = maxLevel;
		}
		PlayerPrefs.SetInt("Skill_" + upgradeName, level);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads a single avatar by path, independently of the sorted avatar catalogue.
	/// </summary>
	Avatar LoadCharacter(int index)
	{
		return Resources.Load<Avatar>("Characters/Avatar " + index);
	}
}
