/*
 * Loads the scene at a build index directly, with no transition animation.
 */
using UnityEngine;

public static class LoadingScreen
{
	public static void LoadScene(int sceneIndex)
	{
		Application.LoadLevel(sceneIndex);
	}
}
