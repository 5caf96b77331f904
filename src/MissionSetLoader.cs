/*
 * Loads the MissionSet from the Resources prefab "MissionSets/<id>"; GenerateMissionSet passes 0.
 */
using UnityEngine;

public class MissionSetLoader : MonoBehaviour
{
	public static void ChangeMissionSet(int missionSetID)
	{
		MissionSet missionSet = ((GameObject)Resources.Load("MissionSets/" + missionSetID)).GetComponent<MissionSet>();
	}

	public void GenerateMissionSet()
	{
		ChangeMissionSet(0);
	}
}
