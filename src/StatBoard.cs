/*
 * Shows the stored elapsed play time on awake and reads the player's sold-bread counts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class StatBoard : MonoBehaviour
{

	public Text time;
	public Text moves;

	public Text[] currentRoundSold;
    public Text[] totalSold;

	public Image[] currentImage;

	public GameObject ingameUI;
	
	public Preload preloadInfo;
	public AssetList bunList;

	public PuzzleCanvas gameCanvas;

    private void Awake()
    {
        // A missing key reads as 0, and only minutes and seconds are shown, so 125 s gives "Time:
        // 2:05" and 3700 s gives "Time: 1:40".
        TimeSpan ts = TimeSpan.FromSeconds(PlayerPrefs.GetFloat("ElapsedTime"));
        time.text = "Time: " + string.Format("{0:D1}:{1:D2}", ts.Minutes, ts.Seconds);

        int[] soldSet = PlayerInfo.Instance.BreadSetArray;

        for (int i = 0; i < soldSet.Length; i++)
        {
        }
    }



    
}
