using UnityEngine;

/// <summary>
/// Fog over the map: fogs[i] covers the map from mission fogMissionIds[i] on and lifts once that
/// mission is unlocked.
/// </summary>
public class MapFog : MonoBehaviour
{
	public GameObject[] fogs;

	public int[] fogMissionIds;

	public void Check()
	{
		for (int i = 0; i < fogs.Length; i++)
		{
			fogs[i].SetActive(PlayerInfo.Instance.CheckIfMissionLocked(fogMissionIds[i]));
		}
	}
}
