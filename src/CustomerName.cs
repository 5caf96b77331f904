/*
 * On enable, writes the mission customer's name in upper case into a text mesh, preferring the
 * mission set's custom name, but only when both a customer and a mission set exist.
 */
using UnityEngine;
using System;

public class CustomerName : MonoBehaviour
{
	public TextMesh text;
	
	void OnEnable()
	{
		if(AssetList.Instance.CurrentMissionCustomer)
		{
			Debug.Log("Customer ID"+AssetList.Instance.CurrentMissionCustomer.index);
			if(MissionSystem.Instance.missionSet)
			{
				if(MissionSystem.Instance.missionSet.customName != string.Empty)
					text.text = FitText(MissionSystem.Instance.missionSet.customName.ToUpper());
				else
					text.text = FitText(AssetList.Instance.CurrentMissionCustomer.defaultCustomerName.ToUpper());
			}	
		}
	}

	/// <summary>
	/// Each space becomes a line break so every word sits on its own line; for example, "OLD BAKER"
	/// becomes "OLD", newline, "BAKER".
	/// </summary>
	private string FitText(string text)
	{
		char[] letters = text.ToCharArray();
		string result = string.Empty;
		
		foreach(char letter in letters)
		{
			if(letter.Equals(' '))
			{
				result += "\n";
			}
			else
			{
				result += letter;
			}
		}
		
		return result;
	}
}
