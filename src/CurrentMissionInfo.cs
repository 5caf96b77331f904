/*
 * Shows the current mission in a UI panel. UpdateMission stores a mission and rebuilds its text.
 * Update shows a rare badge from the stored mission's rarity and, in game, hides the panel once no
 * mission is stored. The text itself is read from MissionSystem's current mission rather than from
 * the stored one, with bread names looked up in AssetList.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentMissionInfo : MonoBehaviour
{
	public Toggle toggle;
	public Text missionText;
	public Text addedXP;
	public Text levelText;
	public Text bakerText;
	public Text xpText;

	/// <summary>
	/// When true, the panel is used during play: the toggle is left as it is, and a null mission
	/// hides the panel.
	/// </summary>
	public bool ingame = false;

	public GameObject rareImage;

	private Mission subMission;

	public int toAddXP;
	public Slider slider;

	private int playerLevel;
	private int playerXP;
	private int playerXPRoof;

	public void UpdateMission(Mission mission)
	{
		subMission = mission;
		UpdateMissionText();
	}

	void Update()
	{
		// Rarity 8 or more counts as rare; for example, rarity 9 shows the badge, while rarity 7
		// or no mission hides it.
		if (subMission != null && subMission.rarity >= 8)
		{
			if (rareImage != null)
				rareImage.SetActive(true);
		}
		else
		{
			if (rareImage != null)
				rareImage.SetActive(false);
		}

		if (!ingame)
			return;
		if(subMission == null)
		{
			gameObject.SetActive(false);
			return;
		}
	}

	public void UpdateMissionText()
	{
		if (!ingame)
			toggle.isOn = false;

		MissionType missionType = MissionSystem.Instance.ReturnCurrentMissionType();
		int missionGoal = MissionSystem.Instance.ReturnCurrentMissionGoal();
		// The bread value is an index into AssetList's UserBread and is only used by the two
		// selling types.
		int bread = MissionSystem.Instance.ReturnCurrentMissionBread();

		string missionMessage = string.Empty;
		// Types not listed leave the message empty; for example, SellMany with goal 5 yields
		// "SellMany 5 " plus the bread's item name and " Breads".
		switch (missionType)
		{
			case MissionType.Score:
				missionMessage += "Score " + ScoreText.ScoreConvert(missionGoal); break;
			case MissionType.SellMany:
				missionMessage += "SellMany " + missionGoal + " " + AssetList.Instance.UserBread[bread].itemname + " Breads"; break;
			case MissionType.Sell:
				missionMessage += "Sell " + missionGoal + " " + AssetList.Instance.UserBread[bread].itemname + " Breads"; break;
			case MissionType.RunningCombo:
				missionMessage += "Get (" + missionGoal + ") '2x' Combos"; break;
			case MissionType.Combination:
				missionMessage += "Get (" + missionGoal + ") Two-In-Ones"; break;
			case MissionType.UseSpecial:
				missionMessage += "Get " + missionGoal + " Super Breads"; break;
			case MissionType.CloseCall:
				missionMessage += "Get " + missionGoal + " Close Calls"; break;
			case MissionType.AutoBread:
				missionMessage += "Get " + missionGoal + " Auto Breads"; break;
			case MissionType.VerticalMatch:
				missionMessage += "Get " + missionGoal + " Verticals"; break;
			case MissionType.HorizontalMatch:
				missionMessage += "Get " + missionGoal + " Horizontals"; break;
			case MissionType.DiagonalMatch:
				missionMessage += "Get " + missionGoal + " Diagonals"; break;
			case MissionType.Jelly:
				missionMessage += "Get " + missionGoal + " Jelly"; break;
			case MissionType.Chocolate:
				missionMessage += "Get " + missionGoal + " Chocolate"; break;
		}
		missionText.text = missionMessage;
	}
}
