/*
 * Restarts the current scene as a replay. Replay restores normal time, sets the static
 * IngameHud.isReplay flag and clears the puzzle's saved game through the engine's canvas. It then
 * reloads the loaded level after two seconds. Blah does the same at once and first nudges the
 * sprite down by 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ReplayPuzzleButton : MonoBehaviour {
	public PuzzlerEngine engine;
	public SpriteRenderer sprite;
	public Button button;
	void Blah()
	{
		if (sprite != null) {
			Vector3 localPos = sprite.transform.localPosition;
			localPos.y -= 0.1f;
			sprite.transform.localPosition = localPos;
		}
		IngameHud.isReplay = true;
		engine.puzzleCanvas.puzzleSaveSystem.ClearSavedGame ();
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Replay()
	{
		// WaitForSeconds in LevelLoad uses scaled time, so at a timeScale of 0 the reload would
		// never happen.
		Time.timeScale = 1f;
		IngameHud.isReplay = true;
		engine.puzzleCanvas.puzzleSaveSystem.ClearSavedGame ();
		StartCoroutine (LevelLoad ());
	}

	IEnumerator LevelLoad()
	{
		
		yield return new WaitForSeconds (2f);

		Application.LoadLevel (Application.loadedLevel);
	}
}
