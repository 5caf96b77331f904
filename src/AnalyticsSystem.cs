using System.Collections.Generic;
using UnityEngine;
using StandIn.Analytics;

/// <summary>
/// The game's analytics events. The static counters are kept by the game during a session and sent
/// with every mission report; usedFreeReset is set by a paid table reset and sent with the next one.
/// </summary>
public class AnalyticsSystem : MonoBehaviour
{
	private static AnalyticsSystem instance;

	public static bool usedFreeReset;
	public static int _missionsFinished;
	public static int _missionsFailed;
	public static int _totalPlays;

	public static AnalyticsSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<AnalyticsSystem>();
			}
			return instance;
		}
	}

	public void RegisterName(string name)
	{
		AnalyticsService.LogEvent("registerName", new Dictionary<string, object>
		{
			{ "name", name }
		});
	}

	public void ItemBought(string itemName)
	{
		AnalyticsService.LogEvent("itemBought", new Dictionary<string, object>
		{
			{ "item", itemName }
		});
	}

	public void BoughtUpgrade(string upgradeName, bool maxLevelReached)
	{
		AnalyticsService.LogEvent("boughtUpgrade", new Dictionary<string, object>
		{
			{ "upgrade", upgradeName },
			{ "maxLevelReached", maxLevelReached }
		});
	}

	public void PurchasedIAP(string productName)
	{
		AnalyticsService.LogEvent("purchasedIAP", new Dictionary<string, object>
		{
			{ "product", productName }
		});
	}

	public void SkippedCinematic(bool skipped)
	{
		AnalyticsService.LogEvent("cinematic", new Dictionary<string, object>
		{
			{ "skipped", skipped }
		});
	}

	public void ReportMission(int missionId, bool isTutorial, bool win, bool skipped, bool usedFreeReset, int stars, float time, string reason)
	{
		AnalyticsService.LogEvent("mission", new Dictionary<string, object>
		{
			{ "missionId", missionId },
			{ "isTutorial", isTutorial },
			{ "win", win },
			{ "skipped", skipped },
			{ "usedFreeReset", usedFreeReset },
			{ "stars", stars },
			{ "time", time },
			{ "reason", reason },
			{ "missionsFinished", _missionsFinished },
			{ "missionsFailed", _missionsFailed },
			{ "totalPlays", _totalPlays }
		});
		// The reset is counted for one mission only.
		AnalyticsSystem.usedFreeReset = false;
	}
}
