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
		systems.AddComponent<AssetList>();
		systems.AddComponent<AssetListLoader>();
		Wire(systems.AddComponent<LifeSystem>());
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
