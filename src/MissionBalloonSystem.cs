using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One balloon per mission of the set: a Sell mission shows its bread, any other type its
/// thumbnail; the text shows the goal (as money for a Score mission).
/// </summary>
public class MissionBalloonSystem : MonoBehaviour
{
	public GameObject[] balloons;

	public Image[] images;

	public Text[] texts;

	public GameObject matchTutorial;

	public MissionTypeDescriptionDefault missionTypeDescription;

	public void InitMissionBalloon(int lastIndex)
	{
		for (int i = 0; i < balloons.Length; i++)
		{
			balloons[i].SetActive(i <= lastIndex);
		}
	}

	public void DisableAll()
	{
		for (int i = 0; i < balloons.Length; i++)
		{
			balloons[i].SetActive(false);
		}
	}

	public void ChangeImage(int index, Sprite image, MissionType missionType)
	{
		if (missionType != MissionType.Sell)
		{
			image = missionTypeDescription.GetMissionType(missionType).thumbnail;
		}
		images[index].sprite = image;
	}

	public void ChangeMoney(int index, int goal)
	{
		texts[index].text = ScoreText.ScoreConvert(goal);
	}

	public void ChangeText(int index, int goal)
	{
		texts[index].text = goal.ToString();
	}
}
