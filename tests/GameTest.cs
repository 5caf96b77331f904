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

	// From the menu into a mission's round the player's way: the mission's map button (and the walk there), the
	// briefing, its Play, the switch into "Lift" and the ready popup (wait). A saved game
	// ("PausedPuzzleGameData") resumes.
	protected static void PlayMission(int mission, float wait = 1.3f)
	{
		Choose(mission);
		Host.Click(MissionSetUI.Instance.missionWindow.transform.Find("Play").gameObject);
		Host.Run(wait);
	}

	protected static MissionButton MapButton(int id)
	{
		return Array.Find(UnityEngine.Object.FindObjectsOfType<MissionButton>(), b => b.missionSetID == id);
	}

	// A tap on the map button, then the pointer's walk to it.
	protected static void Choose(int id)
	{
		Host.Click(MapButton(id).transform.GetChild(0).gameObject);
		Host.Run(1.2f);
	}

	// From a round back to the menu: the pause menu's Home.
	protected static void PauseHome()
	{
		Host.Click(Find("Pause/PauseButton"));
		Host.Click(Find("Pause/PauseMenu/Home"));
		Host.Run(1f);
	}

	// A player's drop: press on the column's button (the ghost shows), release, then the fall and the check.
	protected static void DropInto(int column)
	{
		GameObject button = GameObject.Find("UI").transform.Find("Drop " + column).gameObject;
		Host.PointerDown(button);
		Host.Frames(1);
		Host.PointerUp(button);
		Host.Frames(40);
	}

	// The column whose top bread matches the bread in hand, else the lowest one.
	protected static int BestColumn(PuzzleCanvas canvas)
	{
		int hand = canvas.puzzleStack.puzzleTile[0].tileValue.tileId;
		int best = 0;
		for (int c = 0; c < 3; c++)
		{
			PuzzleColumn column = canvas.puzzleColumn[c];
			int top = column.GetHighestTileNoNegative(false);
			if (top > 0 && !column.IsFull() && column.puzzleTile[top - 1].tileValue != null && column.puzzleTile[top - 1].tileValue.tileId == hand)
			{
				return c;
			}
			if (top < canvas.puzzleColumn[best].GetHighestTileNoNegative(false))
			{
				best = c;
			}
		}
		return best;
	}

	protected static PuzzlerEngine RoundEngine
	{
		get { return UnityEngine.Object.FindObjectOfType<PuzzlerEngine>(); }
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
