/*
 * Serializable data for one mission: its type, a goal count, a finished flag, and tuning values
 * with Inspector ranges, most of which are hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
	public MissionType missionType;
	public int goal;
	[HideInInspector]
	public bool finished;

	[Header("Valid value: 0-5. Limit it to the value of Bread Pieces")]
	[Range(0,5)]
	[HideInInspector]
	public int breadnumber; //0-5 This is the max bread. Not bread value

	[Range(0,9)]
	[HideInInspector]
	public int difficulty;//0-9

	[Range(0,2)]
	[HideInInspector]
	public int queue;//Good Bad Horrible

	[Range(0,9)]
	[HideInInspector]
	public int rarity;//0-9
	[HideInInspector]
	public int expPoints = 30;
	[HideInInspector]
	public int scoreBonus = 30;
}
