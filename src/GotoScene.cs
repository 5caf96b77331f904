/*
 * Stops and removes the current music, then loads the named scene through the shared transition
 * animation when one exists, otherwise directly.
 */
using UnityEngine;

public class GotoScene : MonoBehaviour 
{
	public string sceneName;
	public bool animate = true;

	public void GoToScene()
	{
		if (MusicPlayer.current != null)
		{
			Destroy(MusicPlayer.current.gameObject);
			// Cleared so later checks see no music player.
			MusicPlayer.current = null;
		}

		if (SceneSwitchAnimation.Instance != null)
		{
			if (!animate)
			{
				SceneSwitchAnimation.Instance.animate = false;
			}
			SceneSwitchAnimation.Instance.ChangeScene(sceneName, 1);
		}
		else
		{
			Application.LoadLevel(sceneName);
		}
	}
}
