// The start: does what the Unity player does at launch, on the engine stand-in, and prints what the player would see.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene(Scenes.Launch);
		GameObject logo = GameObject.Find("Splash").transform.Find("Logo").gameObject;
		Console.WriteLine("Launch: scene " + Host.ActiveScene + ", logo shown: " + logo.activeSelf);
		for (int second = 1; second <= 6; second++)
		{
			Host.Run(1f);
			Console.WriteLine("t=" + second + "s logo shown: " + logo.activeSelf + ", alpha " + logo.GetComponent<CanvasGroup>().alpha.ToString("0.00")
				+ ", persistent roots: " + UnityEngine.Object.FindObjectsOfType<GameSystem>().Length + " (" + GameSystem.Instance.name + ")");
		}
		Console.WriteLine("Catalogue: " + AssetList.Instance.avatar.Length + " avatars, " + AssetList.Instance.breadSet.Length + " bread sets, "
			+ AssetList.Instance.UserBread.Length + " buns equipped; coins " + PlayerInfo.Instance.PlayerBreadCurrency);
	}
}
