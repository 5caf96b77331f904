/*
 * Sets its text label to a fixed placeholder string when the component awakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsTillNextLevelUp : MonoBehaviour 
{
	public Text text;

	public void Awake()
	{
		text.text = "X Mission Till Level Up";
	}
}
