/*
 * Holds an inspector-assigned array of MissionStory components.
 */
using UnityEngine;

public class MissionStoryList : MonoBehaviour
{
	public MissionStory[] missionStoryList;

	private void Awake()
	{
	}

	public void Refresh()
	{
	}
}
