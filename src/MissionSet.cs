/*
 * Holds the inspector settings of one mission set and its completion rules. IsMissionSetFinished
 * is true only when every Mission is finished; it is false for a null array and true for an empty
 * one. FinishMission records results in PlayerInfo.
 */
using UnityEngine;

public class MissionSet : MonoBehaviour
{
	public int missionId;

	[Header("Mission Set Settings")]
	public int scoreGoal = 30;

	public int[] starRequirement = new int[3];

	public int lifeRequirement = 1;

	public int breadPieces = 3;

	public int limit = 480;

	public string customName = string.Empty;

	public int calcDifficulty = -999;

	public string missionNotes = string.Empty;

	[Header("Mission Objectives")]
	public Mission[] mission;

	public bool unlocked;

	public MissionLimit missionLimit;

	public bool isTutorial;

	[Header("Customer Settings")]
	public bool isSpecialCustomer;

	public int customerId;

	public string introDialogue;

	public string missionText;

	public string winText;

	public string[] limitDisplay;

	public bool csvReimported;

	private bool finished;

	[Header("Tutorial Object")]
	public GameObject tutorialObject;

	public void ClearMissionFinished()
	{
		for (int i = 0; i < mission.Length; i++)
		{
			mission[i].finished = false;
		}
	}

	public bool IsMissionSetFinished()
	{
		if (mission == null)
		{
			Debug.Log("Mission is null");
			return false;
		}
		bool allFinished = true;
		for (int i = 0; i < mission.Length; i++)
		{
			allFinished = true;
			if (!mission[i].finished)
			{
				return allFinished = false;
			}
		}
		return allFinished;
	}

	public bool CheckIfFinished()
	{
		finished = IsMissionSetFinished();
		return finished;
	}

	/// <summary>
	/// The best star count only ever rises. Example: a first non-skipped 3-star win over a previous
	/// best of 2 sets rewardSlotMachine, stores 3 and unlocks missionId + 1. A skip never triggers
	/// the slot machine and is reported to analytics with the previous best. Any best of at least
	/// one star unlocks the next mission.
	/// </summary>
	public void FinishMission(int awardedStars, bool skipped)
	{
		EndscreenEnable.rewardSlotMachine = false;
		if (!skipped)
		{
			if (PlayerInfo.Instance.GetStarsAchievedOnMission(missionId) < 3 && awardedStars == 3)
			{
				EndscreenEnable.rewardSlotMachine = true;
			}
		}
		else
		{
			AnalyticsSystem._missionsFinished++;
			AnalyticsSystem.Instance.ReportMission(missionId, isTutorial, true, true, false, PlayerInfo.Instance.GetStarsAchievedOnMission(missionId), 0f, string.Empty);
		}
		if (awardedStars > PlayerInfo.Instance.GetStarsAchievedOnMission(missionId))
		{
			PlayerInfo.Instance.SetStarsAchivedOnMission(missionId, awardedStars);
		}
		if (PlayerInfo.Instance.GetStarsAchievedOnMission(missionId) >= 1)
		{
			PlayerInfo.Instance.UnlockMission(missionId + 1);
		}
	}
}
