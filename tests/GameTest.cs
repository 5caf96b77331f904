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

	protected static string PrefsFile
	{
		get { return File.ReadAllText(Path.Combine(dataPath, "playerprefs.txt")); }
	}

	protected static void NoScriptErrors()
	{
		Assert.Empty(Host.Exceptions);
	}
}
