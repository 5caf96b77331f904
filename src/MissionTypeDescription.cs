/*
 * Serializable data pairing a mission type with thumbnail, name and prefix.
 */
using UnityEngine;

[System.Serializable]
public class MissionTypeDescription
{
	public MissionType missionType;
	public Sprite thumbnail;

	public string name = "Sell Bread";
	public string shortPrefix = "Sell";
}
