/*
 * Ends a two-player round. The first GameOver call sets gameoverFinished, treats engine 0 having
 * ended as a win for player 2, turns both win screens 180 degrees in that case, moves the camera
 * and disables every PuzzleDropCounter. LoadNextRound reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class EngineGameOverVS : EngineGameOver 
{
	public PuzzlerEngineVSList	puzzlerEngineVSList;
	public GameObject winScreenParent;
	public GameObject winScreenParent2;
	public bool gameoverFinished;

	public void LoadNextRound()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public override void GameOver()
	{
		if (gameoverFinished)
			return;
		
		gameoverFinished = true;
		// 0 means player 1 won and 1 means player 2 won; ShowEnd receives this value.
		int win = 0;

		if (puzzlerEngineVSList.engines[0].HasEnded())
		{
			winScreenParent.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			winScreenParent2.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			win = 1;
			puzzlerEngineVSList.engines[0].cameraSystem.ChangeCameraPoint("player " + 2 + " win");
		}
		else
			puzzlerEngineVSList.engines[0].cameraSystem.ChangeCameraPoint("player " + 1 + " win");

		foreach(PuzzlerEngine pe in puzzlerEngineVSList.engines)
		{
			if (pe.puzzleCanvas.gameObject.GetComponent<PuzzleDropCounter>())
			{
				pe.puzzleCanvas.gameObject.GetComponent<PuzzleDropCounter>().enabled = false;
			}
		}
		puzzlerEngineVSList.splash.ShowEnd(win);
	}
}
