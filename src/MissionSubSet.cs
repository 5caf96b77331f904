/*
 * Displays one objective row with a toggle for its star. The int overload of UpdateMission shows a
 * number as m:ss with a "BREAD" or "BREADS" label. The Mission overload stores the mission but
 * builds its text from MissionSystem.Instance's current mission. Unless byCustomer is set, Update
 * shows rareImage for rarity 8 or more and hides in-game rows that have no mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSubSet : MonoBehaviour
{
	public bool byCustomer;

	public Toggle toggle;

	public Text missionText;

	public Text postText;

	public bool ingame;

	public GameObject rareImage;

	public GameObject miniStars;

	public GameObject sunray;

	public Animator animator;

	private Mission subMission;

	/// <summary>
	/// Zero clears the time text, and 125 becomes "2:05". The label reads "BREAD" up to 1 and
	/// "BREADS" from 2.
	/// </summary>
	public void UpdateMission(int number)
	{
		if (missionText)
		{
			if (number == 0)
			{
				missionText.text = string.Empty;
			}
			else
			{
				int minutes = (int)Mathf.Floor(number / 60);
				int seconds = number % 60;
				if (seconds == 60)
				{
					minutes++;
					seconds = 0;
				}
				missionText.text = minutes.ToString("0") + ":" + seconds.ToString("00");
			}
		}
		if (postText)
		{
			postText.text = "BREAD";
			if (number >= 2)
			{
				postText.text += "S";
			}
		}
	}

	public void UpdateMission(Mission mission)
	{
		subMission = mission;
		UpdateMissionText();
	}

	private void Update()
	{
		if (byCustomer)
		{
			return;
		}
		if (subMission != null && subMission.rarity >= 8)
		{
			if (rareImage != null)
			{
				rareImage.SetActive(true);
			}
		}
		else if (rareImage != null)
		{
			rareImage.SetActive(false);
		}
		// Once the row is deactivated, its Update no longer runs.
		if (ingame && subMission == null)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void UpdateStars(bool finished)
	{
		if (finished)
		{
			toggle.isOn = true;
		}
		else
		{
			toggle.isOn = false;
		}
	}

	/// <summary>
	/// Type, goal and bread index all come from MissionSystem, not from subMission. A Sell goal
	/// names the bread found through PlayerInfo.BreadSetArray. SellMany shows only the number, and
	/// a type not listed here leaves the text empty.
	/// </summary>
	public void UpdateMissionText()
	{
		MissionType missionType = MissionSystem.Instance.ReturnCurrentMissionType();
		int goal = MissionSystem.Instance.ReturnCurrentMissionGoal();
		int breadIndex = MissionSystem.Instance.ReturnCurrentMissionBread();
		string text = string.Empty;
		switch (missionType)
		{
		case MissionType.Score:
			text = text + "Score " + ScoreText.ScoreConvert(goal);
			break;
		case MissionType.Sell:
			text = text + "Sell " + goal + " " + AssetList.Instance.UserBread[PlayerInfo.Instance.BreadSetArray[breadIndex]].itemname + " Breads";
			break;
		case MissionType.SellMany:
			text = text + string.Empty + goal + string.Empty;
			break;
		case MissionType.RunningCombo:
			text = text + "Get (" + goal + ") '2x' Combos";
			break;
		case MissionType.Combination:
			text = text + "Get (" + goal + ") Two-In-Ones";
			break;
		case MissionType.UseSpecial:
			text = text + "Get " + goal + " Super Breads";
			break;
		case MissionType.CloseCall:
			text = text + "Get " + goal + " Close Calls";
			break;
		case MissionType.AutoBread:
			text = text + "Get " + goal + " Auto Breads";
			break;
		case MissionType.VerticalMatch:
			text = text + "Get " + goal + " Verticals";
			break;
		case MissionType.HorizontalMatch:
			text = text + "Get " + goal + " Horizontals";
			break;
		case MissionType.DiagonalMatch:
			text = text + "Get " + goal + " Diagonals";
			break;
		case MissionType.Jelly:
			text = text + "Get " + goal + " Jelly";
			break;
		case MissionType.Chocolate:
			text = text + "Get " + goal + " Chocolate";
			break;
		}
		if (missionText)
		{
			missionText.text = text;
		}
	}
}
