/*
 * Stores a mission id and a dialog flag; GetMission returns the private missionSet field.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStory : MonoBehaviour
{
	public bool withDialog;

	public int missionId;

	private MissionSet missionSet;

	public void Awake()
	{
	}

	public void PlayMission()
	{
	}

	public MissionSet GetMission()
	{
		return missionSet;
	}
}
