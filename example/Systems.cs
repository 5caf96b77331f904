// The persistent root's systems, as the launch scene holds them under GameSystem (kept across scene loads).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildSystems(GameObject root)
	{
		GameObject systems = Child(root, "Systems");
		systems.SetActive(false);
		systems.AddComponent<PlayerInfo>();
		// Its inspector holds a customer until a briefing loads the mission's own (the tutorial opens none).
		systems.AddComponent<AssetList>().CurrentMissionCustomer = Resources.Load<Trophy>("Customers/Customer 0");
		systems.AddComponent<AssetListLoader>();
		LifeSystem lives = systems.AddComponent<LifeSystem>();
		systems.AddComponent<AdsSystem>();
		systems.AddComponent<AnalyticsSystem>();

		GameObject popups = Child(root, "Popups");
		popups.AddComponent<PopupSystem>();
		foreach (Popups popup in System.Enum.GetValues(typeof(Popups)))
		{
			Child(popups, popup.ToString()).SetActive(false);
		}
		BuyConfirmationDialog dialog = Wire(popups.transform.Find("BuyConfirmationPopup").gameObject.AddComponent<BuyConfirmationDialog>());
		Host.Persist(Child(dialog.gameObject, "Yes").AddComponent<Button>().onClick, dialog, "Confirm");
		Wire(popups.transform.Find("ReceiveReward").gameObject.AddComponent<RewardItems>());
		// The popups with no content of their own close as their siblings do; the round's upsell captions sit on the
		// upgrades and character popups, and a reminder's OK waits out its count before it closes.
		foreach (Popups popup in new[] { Popups.LivesPopup, Popups.InGameUpgrades, Popups.InGameTableResetInsufficient, Popups.InGameCharacter, Popups.UpgradesReminder, Popups.HeartsReminder, Popups.WatchAd })
		{
			Closable(popups.transform.Find(popup.ToString()).gameObject);
		}
		// The lives popup shows the lives and the count down to the next one.
		GameObject livesPopup = popups.transform.Find("LivesPopup").gameObject;
		lives.lifeDisplay = Child(livesPopup, "Lives").AddComponent<Text>();
		lives.timeDisplay = Child(livesPopup, "Time").AddComponent<Text>();
		foreach (string captioned in new[] { "InGameUpgrades", "InGameCharacter" })
		{
			Child(popups.transform.Find(captioned).gameObject, "Caption").AddComponent<Text>();
		}
		foreach (string reminder in new[] { "UpgradesReminder/Close", "HeartsReminder/Close" })
		{
			ButtonCountDown ok = popups.transform.Find(reminder).gameObject.AddComponent<ButtonCountDown>();
			ok.button = ok.GetComponent<Button>();
			ok.text = Child(ok.gameObject, "Label").AddComponent<Text>();
		}

		GameObject transition = Child(root, "Transition");
		SceneSwitchAnimationAnimator blacker = Wire(Child(transition, "Blacker").AddComponent<SceneSwitchAnimationAnimator>());
		blacker.animator = blacker.gameObject.AddComponent<Animator>();
		SceneSwitchAnimation switcher = transition.AddComponent<SceneSwitchAnimation>();
		switcher.animator = blacker;
		blacker.sceneSwitchAnimation = switcher;
		SystemsShell(root);
		SystemsRewards(root);
	}
}
