// Each test starts from a fresh install of the game on the engine stand-in, with the example's scenes registered.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		Host.Reset();
		Scenes.Register();
	}

	// The game as a player starts it, into the menu: the launch scene (with the persistent root), then "Intro"
	// (a later launch goes there by itself; a first launch's comic is skipped).
	protected static void LaunchToMenu()
	{
		Host.LoadScene(Scenes.Launch);
		Host.Frame();
		if (Host.ActiveScene == Scenes.Launch)
		{
			Host.LoadScene(Scenes.Intro);
		}
		Host.Frame();
	}

	protected static GameObject Find(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = GameObject.Find(parts[0]);
		return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
	}

	protected static T Tile<T>(string holder, System.Func<T, bool> match) where T : Component
	{
		foreach (T tile in Find(holder).GetComponentsInChildren<T>())
		{
			if (match(tile))
			{
				return tile;
			}
		}
		throw new System.InvalidOperationException("no such tile under " + holder);
	}

	protected static string PrefsFile
	{
		get { return File.ReadAllText(Path.Combine(dataPath, "playerprefs.txt")); }
	}

	protected static void NoScriptErrors()
	{
		Assert.Empty(Host.Exceptions);
	}
}
