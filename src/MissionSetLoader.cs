using UnityEngine;

public class MissionSetLoader : MonoBehaviour
{
	public static void ChangeMissionSet(int missionSetID)
	{
		Object loaded = Resources.Load("MissionSets/" + missionSetID);
		MissionSet missionSet = ((GameObject)loaded).GetComponent<MissionSet>();
	}

	public void GenerateMissionSet()
	{
		ChangeMissionSet(0);
	}
}
