/*
 * Linear lookup that returns the first entry matching a mission type, or null when none matches.
 */
using UnityEngine;

public class MissionTypeDescriptionDefault : MonoBehaviour
{
	public MissionTypeDescription[] missionTypes;

	public MissionTypeDescription GetMissionType(MissionType type)
	{
		foreach (var missionType in missionTypes)
			if (missionType.missionType == type)
				return missionType;

		return null;
	}
}
