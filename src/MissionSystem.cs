using UnityEngine;

/// <summary>
/// The mission set in play. The round loads the set (LoadMissionSet), counts every goal of the set
/// at once (a set's missions are its objectives), queues the award of each finished objective and
/// of the whole order for CheckMissionWin, and at the round's end (AwardStars) records the stars:
/// a win earns one star for each star quota (MissionSet.starRequirement, seconds) that the time
/// used stays within, and at least one.
/// </summary>
public class MissionSystem : MonoBehaviour
{
	private static MissionSystem instance;

	public static int missionId;

	public static bool testMode;

	public static bool debug;

	public static bool endlessMission;

	public PuzzlerEngine engine;

	public GameObject InGameHud;

	public MissionSet missionSet;

	/// <summary>
	/// Progress of the current mission (the first one not finished).
	/// </summary>
	public int currentScore;

	public bool sellManyUpdated;

	public bool queueAwardMission;

	public bool queueAwardOrder;

	public bool hasPopupedThanks;

	private int[] missionProgress;

	public static MissionSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Object.FindObjectOfType(typeof(MissionSystem)) as MissionSystem);
			}
			return instance;
		}
	}

	public static MissionSet ChangeMissionSet(int id)
	{
		return ((GameObject)Resources.Load("MissionSets/" + id)).GetComponent<MissionSet>();
	}

	/// <summary>
	/// The time quota, in seconds, of the star at index (0-2).
	/// </summary>
	public static int GetQuota(int index, MissionSet missionSet)
	{
		return missionSet.starRequirement[index];
	}

	public void LoadMissionSet(int id)
	{
		missionId = id;
		StartMissionSet(ChangeMissionSet(id));
	}

	public void AdvanceMission(int id)
	{
		LoadMissionSet(id);
	}

	public void AdvanceMission(string missionPath)
	{
		StartMissionSet(((GameObject)Resources.Load("MissionSets/" + missionPath)).GetComponent<MissionSet>());
	}

	private void StartMissionSet(MissionSet newMissionSet)
	{
		missionSet = newMissionSet;
		missionSet.ClearMissionFinished();
		missionProgress = new int[missionSet.mission.Length];
		currentScore = 0;
		sellManyUpdated = false;
		queueAwardMission = false;
		queueAwardOrder = false;
		hasPopupedThanks = false;
	}

	public void GenericScoreUpdate(MissionType type, int amount)
	{
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			if (missionSet.mission[i].missionType == type)
			{
				AddProgress(i, amount);
			}
		}
	}

	/// <summary>
	/// A sold bread counts for the Sell missions of its bread (breadnumber is the tile id) and for
	/// every SellMany mission.
	/// </summary>
	public void SellScoreUpdate(int amount, int tileId)
	{
		bool counted = false;
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			Mission mission = missionSet.mission[i];
			if (mission.missionType == MissionType.SellMany || (mission.missionType == MissionType.Sell && mission.breadnumber == tileId))
			{
				if (AddProgress(i, amount))
				{
					counted = true;
				}
			}
		}
		if (counted)
		{
			sellManyUpdated = true;
			engine.puzzleCanvas.ConfirmMissionGoalGet();
		}
	}

	private bool AddProgress(int index, int amount)
	{
		Mission mission = missionSet.mission[index];
		if (mission.finished)
		{
			return false;
		}
		missionProgress[index] += amount;
		if (missionProgress[index] >= mission.goal)
		{
			mission.finished = true;
			if (missionSet.CheckIfFinished())
			{
				queueAwardOrder = true;
			}
			else
			{
				queueAwardMission = true;
			}
		}
		currentScore = missionProgress[CurrentMissionIndex()];
		return true;
	}

	private int CurrentMissionIndex()
	{
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			if (!missionSet.mission[i].finished)
			{
				return i;
			}
		}
		return missionSet.mission.Length - 1;
	}

	public MissionType ReturnCurrentMissionType()
	{
		return missionSet.mission[CurrentMissionIndex()].missionType;
	}

	public int ReturnCurrentMissionGoal()
	{
		return missionSet.mission[CurrentMissionIndex()].goal;
	}

	public int ReturnCurrentMissionBread()
	{
		return missionSet.mission[CurrentMissionIndex()].breadnumber;
	}

	public int GetSellBreadID()
	{
		Mission mission = missionSet.mission[CurrentMissionIndex()];
		if (mission.missionType != MissionType.Sell)
		{
			return -1;
		}
		return mission.breadnumber;
	}

	/// <summary>
	/// The bread of the Sell missions not yet finished when they all want the same one, else -1.
	/// </summary>
	public int GetOnlyBreadNotFinished()
	{
		int breadId = -1;
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			Mission mission = missionSet.mission[i];
			if (mission.missionType == MissionType.Sell && !mission.finished)
			{
				if (breadId >= 0 && breadId != mission.breadnumber)
				{
					return -1;
				}
				breadId = mission.breadnumber;
			}
		}
		return breadId;
	}

	public bool HasJelly()
	{
		return HasMissionNotFinished(MissionType.Jelly);
	}

	public bool HasChocolate()
	{
		return HasMissionNotFinished(MissionType.Chocolate);
	}

	private bool HasMissionNotFinished(MissionType type)
	{
		for (int i = 0; i < missionSet.mission.Length; i++)
		{
			if (missionSet.mission[i].missionType == type && !missionSet.mission[i].finished)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsMissionsComplete()
	{
		return missionSet.IsMissionSetFinished();
	}

	public bool CheckIfAllIsDone()
	{
		return missionSet.IsMissionSetFinished();
	}

	/// <summary>
	/// Every frame of the round. Awards wait until the combo and any super have played out. The
	/// finished order shows the "before complete" popup (and the Win state); once that popup has
	/// ended the mission is complete and the round is won.
	/// </summary>
	public void CheckMissionWin()
	{
		if (engine.HasEnded())
		{
			return;
		}
		if (engine.puzzleCanvas.runningCombo > 0 || engine.puzzleCanvas.IsSpecialActivated())
		{
			return;
		}
		if (queueAwardMission)
		{
			queueAwardMission = false;
			if (engine.comboPopupSystem.missionCompletePopup != null)
			{
				engine.comboPopupSystem.missionCompletePopup.ComboShow();
			}
		}
		if (queueAwardOrder)
		{
			queueAwardOrder = false;
			if (!hasPopupedThanks)
			{
				hasPopupedThanks = true;
				engine.comboPopupSystem.ShowBeforeMissionFinish();
			}
		}
		if (engine.engineGameOver.GetGameOverState() == GameOverState.Win && engine.comboPopupSystem.orderBeforeCompletePopup.HasEnded())
		{
			engine.comboPopupSystem.ShowMissionComplete();
		}
	}

	/// <summary>
	/// At the round's end: the set goes to the end screen's checklist; a won mission is recorded
	/// with its stars (kept if better, next mission unlocked, slot machine on a first three stars).
	/// </summary>
	public void AwardStars(float missionTimeLimit)
	{
		MiniGameEngine.endScreenStats.missionFinished = missionSet;
		if (engine.engineGameOver.GetGameOverState() != GameOverState.Win)
		{
			return;
		}
		int stars = 0;
		for (int i = 0; i < missionSet.starRequirement.Length; i++)
		{
			if (missionTimeLimit <= missionSet.starRequirement[i])
			{
				stars++;
			}
		}
		if (stars < 1)
		{
			stars = 1;
		}
		missionSet.FinishMission(stars, false);
	}
}
