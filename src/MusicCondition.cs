using UnityEngine;

[System.Serializable]
public class MusicCondition 
{
	public string name;
	public AudioClip audio;
	public float delay; //Delay in seconds before the music play at the specified time.
	public string nextQueue = string.Empty;
}
