/*
 * Holds an Inspector-assigned array of MissionSet objects.
 */
using UnityEngine;

public class MissionList : MonoBehaviour
{

    public MissionSet[] missionSets;
}
