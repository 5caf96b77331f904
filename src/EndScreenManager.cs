/*
 * Shows one screen at a time and advances on each mouse press or Skip call. Awake's call shows the
 * first screen, and past the last screen Skip does nothing.
 */
using UnityEngine;

public class EndScreenManager : MonoBehaviour 
{
	public GameObject[] screens;
	int currentScreen = -1;
	public bool DebugDisable;
	void Awake()
	{
		Skip ();
	}


	
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) {
			Skip();
		}
	}

	//Called by the unity button skip
	public void Skip()
	{
		if ((currentScreen+1) >= screens.Length)
			return;
		currentScreen++;
		for (int i = 0; i < screens.Length; i++) 
		{
			screens[i].SetActive(currentScreen==i);
		}
	}
}
