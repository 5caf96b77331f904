// The start: does what the Unity player does at launch, on the engine stand-in, and prints what the player would see.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene(Scenes.Launch);
		Host.Frame();
		Console.WriteLine("Launch: scene " + Host.ActiveScene + ", persistent roots: " + UnityEngine.Object.FindObjectsOfType<GameSystem>().Length
			+ " (" + GameSystem.Instance.name + ")");
		Scenes.DemoShell();
		Console.WriteLine("Catalogue: " + AssetList.Instance.avatar.Length + " avatars, " + AssetList.Instance.breadSet.Length + " bread sets, "
			+ AssetList.Instance.UserBread.Length + " buns equipped; coins " + PlayerInfo.Instance.PlayerBreadCurrency);
		Scenes.DemoRewards();
		Scenes.DemoMissions();
		Scenes.DemoRound();
		Scenes.DemoShellRound();
		Scenes.DemoTimed();
		Scenes.DemoVersus();
		Scenes.DemoTemplate();
	}
}
