/*
 * Runs the mission briefing window as a scene singleton. GenerateFromArray loads a set through
 * MissionSystem, fills in the title, dialogue, objectives, stars, balloon and customer, then shows
 * the window through the Animator "Show" flag. Play stores the chosen mission in PlayerInfo.
 * FinishMissionSet completes the set as a skip, refreshes the matching buttons on MissionMapUI and
 * walks the map pointer onward.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionSetUI : MonoBehaviour
{
	private static MissionSetUI instance;

	public GameObject missionWindow;

	public MissionSubSet[] missionSubSets;

	public Text missionText;

	public Text introDialogue;

	public Text customerName;

	public Text objectiveText;

	public Image[] customerImage;

	public Image[] customerImageShadow;

	public GameObject specialGameObject;

	public Button finishMissionButton;

	public MissionSet missionSet;

	private int diffMin;

	private int diffMax = 9;

	public bool generateMission = true;

	public int missionSetId = -1;

	public MissionBalloonSystem missionBalloon;

	public AutoType autoType;

	public PlaySound playSound;

	public DisplayBannerAd bannerAd;

	/// <summary>
	/// Finds the component in the scene on first use and renames its object.
	/// </summary>
	public static MissionSetUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Object.FindObjectOfType(typeof(MissionSetUI)) as MissionSetUI);
				instance.gameObject.name = "MissionSetUI.Main";
			}
			return instance;
		}
	}

	/// <summary>
	/// Registers the scene's instance when none is set yet, under a different object name than
	/// Instance uses.
	/// </summary>
	private void OnEnable()
	{
		if (instance == null)
		{
			instance = (Object.FindObjectOfType(typeof(MissionSetUI)) as MissionSetUI);
			instance.gameObject.name = "[Mission Window Briefing]";
		}
	}

	public void Open()
	{
		// The window is activated before the flag is set, because its Animator sits on that
		// object.
		if (!missionWindow.activeSelf)
		{
			missionWindow.SetActive(true);
		}
		missionWindow.GetComponent<Animator>().SetBool("Show", true);
	}

	public void Close()
	{
		// Hides the banner ad. The window object stays active, and only its Animator is told to
		// hide.
		AdsSystem.Instance.ForceHideBanner();
		missionWindow.GetComponent<Animator>().SetBool("Show", false);
	}

	/// <summary>
	/// The balloon receives the last objective index, not the count. Score objectives show their
	/// goal as money; the others show it as text.
	/// </summary>
	private void UpdateBalloon()
	{
		missionBalloon.InitMissionBalloon(missionSet.mission.Length - 1);
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			missionBalloon.ChangeImage(i, AssetList.Instance.UserBread[missionSet.mission[i].breadnumber].image, missionSet.mission[i].missionType);
			if (missionSet.mission[i].missionType == MissionType.Score)
			{
				missionBalloon.ChangeMoney(i, missionSet.mission[i].goal);
			}
			else
			{
				missionBalloon.ChangeText(i, missionSet.mission[i].goal);
			}
		}
	}

	private void OnDisable()
	{
		MissionButton.missionPointerClicked = false;
	}

	private IEnumerator CloseAnimate()
	{
		yield return new WaitForSeconds(0.35f);
		missionWindow.GetComponent<Animator>().SetBool("Show", false);
	}

	public void GenerateFromArray(int id)
	{
		missionSetId = id;
		missionSet = MissionSystem.ChangeMissionSet(id);
		// The finish button is offered only while fewer than three stars have been earned.
		if (PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetId) > 2)
		{
			finishMissionButton.gameObject.SetActive(false);
		}
		else
		{
			finishMissionButton.gameObject.SetActive(true);
		}
		// The customer is cleared and reloaded before its name and image are read below.
		AssetList.Instance.CurrentMissionCustomer = null;
		AssetList.Instance.LoadCurrentMissionCustomer(missionSet.customerId);
		// Ids start at 0, so id 4 is shown as "MISSION 5".
		missionText.text = "MISSION " + (id + 1);
		if (introDialogue)
		{
			introDialogue.text = missionSet.introDialogue;
		}
		autoType.ChangeMessage(missionSet.missionText);
		missionSubSets[0].UpdateMission(MissionSystem.GetQuota(0, missionSet));
		missionSubSets[1].UpdateMission(MissionSystem.GetQuota(1, missionSet));
		missionSubSets[2].UpdateMission(MissionSystem.GetQuota(2, missionSet));
		// All three stars are cleared, then the first n are turned on for n stars earned.
		for (int i = 0; i < 3; i++)
		{
			missionSubSets[i].UpdateStars(false);
		}
		for (int j = 0; j < PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetId); j++)
		{
			missionSubSets[j].UpdateStars(true);
		}
		UpdateBalloon();
		// An empty customName falls back to the customer's default name.
		if (missionSet.customName != string.Empty)
		{
			customerName.text = missionSet.customName.ToUpper();
		}
		else
		{
			customerName.text = AssetList.Instance.CurrentMissionCustomer.defaultCustomerName.ToUpper();
		}
		customerImage[0].sprite = AssetList.Instance.CurrentMissionCustomer.image;
		specialGameObject.SetActive(missionSet.isTutorial);
		if (missionSet.mission.Length > 1)
		{
			objectiveText.text = "OBJECTIVES:";
		}
		else
		{
			objectiveText.text = "OBJECTIVE:";
		}
		if (!missionWindow.activeSelf)
		{
			missionWindow.SetActive(true);
		}
		missionWindow.GetComponent<Animator>().SetBool("Show", true);
	}

	/// <summary>
	/// Completes the current set as a skip with three stars.
	/// </summary>
	public void FinishMissionSet()
	{
		Debug.Log("SLKDJSKALD");
		// Mission 14 shows the hearts reminder popup once: PlayerPrefs "HeartsReminder" goes from
		// 0 to 1 and stays there.
		if (missionSet.missionId == 14)
		{
			if (!PlayerPrefs.HasKey("HeartsReminder"))
			{
				PlayerPrefs.SetInt("HeartsReminder", 0);
			}
			if (PlayerPrefs.GetInt("HeartsReminder") == 0)
			{
				PlayerPrefs.SetInt("HeartsReminder", 1);
				PopupSystem.Instance.Open(Popups.HeartsReminder);
			}
		}
		missionSet.FinishMission(3, true);
		bool currentFound = false;
		// mapButtons is in id order, so the button after the finished one is the next mission.
		// That button is refreshed and made the clicked mission, and it becomes latest only if its
		// id is higher than the current latest's. The loop stops there.
		foreach (GameObject button in MissionMapUI.Instance.mapButtons)
		{
			if (button.GetComponent<MissionButton>())
			{
				if (currentFound)
				{
					button.GetComponent<MissionButton>().CheckMission();
					button.GetComponent<MissionButton>().Load();
					MissionMapUI.Instance.SetClickedMission(button.GetComponent<MissionButton>());
					if (MissionMapUI.Instance.latestMission.missionSetID < button.GetComponent<MissionButton>().missionSetID)
					{
						MissionMapUI.Instance.SetLatestMission(button.GetComponent<MissionButton>());
					}
					break;
				}
				if (missionSet.missionId == button.GetComponent<MissionButton>().missionSetID)
				{
					button.GetComponent<MissionButton>().CheckMission();
					button.GetComponent<MissionButton>().Load();
					button.GetComponent<MissionButton>().unplayedUnlocked = false;
					currentFound = true;
				}
			}
		}
		for (int j = 0; j < 3; j++)
		{
			missionSubSets[j].UpdateStars(false);
		}
		for (int k = 0; k < PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetId); k++)
		{
			missionSubSets[k].UpdateStars(true);
		}
		// AnimateBalloonPlayLatest then walks to the latest mission, which replaces the clicked
		// mission set above.
		Close();
		MissionMapUI.Instance.AnimateBalloonPlayLatest(true);
	}

	public void Play()
	{
		// Locks map touch, hides the banner and records the mission id in PlayerInfo with play
		// status 1.
		MissionMapUI.disableMapTouch = true;
		bannerAd.ManualDisableAd();
		PlayerInfo.Instance.PlayerCurrentMission = missionSetId;
		PlayerInfo.PlayerPlayStatus = 1;
	}

	public void SkipMission()
	{
		PopupSystem.Instance.Open(Popups.SkipMission);
	}

	public void CheckMissionSubIfFinished(int index)
	{
		// Out-of-range indexes are ignored, and a toggle is only ever switched on, never off.
		if (index >= missionSet.mission.Length)
		{
			return;
		}
		if (missionSet.mission[index].finished)
		{
			missionSubSets[index].toggle.isOn = true;
		}
	}
}
