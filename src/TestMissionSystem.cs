/*
 * Advances the mission system to the set after the current one, when a mission system exists.
 */
using UnityEngine;

public class TestMissionSystem : MonoBehaviour
{
    public void AdvanceMission()
    {
        if (MissionSystem.Instance)
        {
            MissionSystem.Instance.AdvanceMission(MissionSystem.Instance.missionSet.missionId + 1);
        }
    }
}
