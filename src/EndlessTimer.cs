/*
 * Adds each frame's time to a static counter. When the app pauses or quits, it adds that counter
 * to a running total kept in PlayerPrefs under "ElapsedTime" and resets the counter.
 */
using UnityEngine;
using System;

public class EndlessTimer : MonoBehaviour {

    private static float timer = 0;

	void Awake () 
    {
        if (PlayerPrefs.HasKey("ElapsedTime") == false)
        {
            PlayerPrefs.SetFloat("ElapsedTime", 0);
        }
        
	}
	
	void Update () 
    {
        timer += Time.deltaTime;
	}

    public static void UpdateTime()
    {

        float elapsed = PlayerPrefs.GetFloat("ElapsedTime");
        elapsed += timer;
        PlayerPrefs.SetFloat("ElapsedTime", elapsed);
        TimeSpan time = TimeSpan.FromSeconds(PlayerPrefs.GetFloat("ElapsedTime"));
        
        string str = string.Format("{0:D1}:{1:D2}",
                               time.Minutes,
                               time.Seconds);

        // Resetting after saving keeps the same seconds from being added again by a later pause or
        // quit.
        timer = 0;
    }

	void OnApplicationPause ()
	{
        
        UpdateTime();
	}

	void OnApplicationQuit ()
	{
        
        UpdateTime();
	}

    /// <summary>
    /// Clears both the saved total and the unsaved counter; the next Awake recreates the key at
    /// zero.
    /// </summary>
    public static void DeleteRecordTime()
    {
        PlayerPrefs.DeleteKey("ElapsedTime");
        timer = 0;
    }
}
