/*
 * Refreshes row num with MissionSystem's quota for the briefing window's current set.
 */
using UnityEngine;

public class MissionStarAnimate : MonoBehaviour
{
	public MissionSubSet[] missionSubSets;

	public void AnimateStar(int num)
	{
		missionSubSets[num].UpdateMission(MissionSystem.GetQuota(num, MissionSetUI.Instance.missionSet));
	}
}
