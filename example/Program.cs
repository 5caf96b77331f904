// The start: does what the Unity player does at launch, on the engine stand-in, and prints what the player would see.
// It loads scene 0 and runs frames with no input: a first launch plays the intro comic into "Intro", a later one goes
// there at once; the studio logo fades and the menu is up. The player's taps are the tests' part.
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
		float start = Time.realtimeSinceStartup;
		while (Host.ActiveScene != Scenes.Intro && Time.realtimeSinceStartup - start < 60f)
		{
			Host.Frame();
		}
		GameObject logo = GameObject.Find("Splash/Logo");
		while (logo != null && logo.activeSelf && Time.realtimeSinceStartup - start < 60f)
		{
			Host.Frame();
		}
		AudioSource music = MusicPlayer.current.GetComponent<AudioSource>();
		Console.WriteLine("Menu: scene " + Host.ActiveScene + " after " + (Time.realtimeSinceStartup - start).ToString("0.0") + " s, music \"" + music.clip.name
			+ "\" playing: " + music.isPlaying + ", coins " + PlayerInfo.Instance.PlayerBreadCurrency);
	}
}
