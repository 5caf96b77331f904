/*
 * Passes the configured item type and value to PlayerInfo.Instance.Unlock whenever SpecialUnlock
 * is called.
 */
using UnityEngine;

public class SpecialUnlockable : MonoBehaviour
{
	public UnlockableItemType unlockables;
	public int unlockValue;
	public MissionStory missionStory;

	private bool unlocked = false;

	private void Awake()
	{

	}

	void Update()
	{
		if (unlocked)
		{
			SpecialUnlock();
			unlocked = false;
		}
	}

	public void SpecialUnlock()
	{
		PlayerInfo.Instance.Unlock(unlockables, unlockValue);
	}
}
