/*
 * Tracks lives against a saved timestamp of when the count last dropped from full, and recomputes
 * every frame how many refill intervals have passed since then. The shown count is the stored life
 * plus the passed intervals, capped at maxLife. Once that sum reaches the cap, life itself becomes
 * maxLife. Life and the timestamp, as a file-time string through LostTime, are loaded on enable
 * and saved on disable and on the first loss from full.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewTimer : MonoBehaviour
{
    public Text timerDisplay;
    public Text lifeDisplay;
    public string displayTimerCountDown;
    private static DateTime lostLifeTimeStamp;
    /// <summary>
    /// The refill interval is five seconds. It is static, like the timestamp, so all instances
    /// share it.
    /// </summary>
    static TimeSpan newLifeInterval = new TimeSpan(0, 0, 5);
    private int maxLife = 5;
    private int amountOfIntervalsPassed;
    private TimeSpan timeNow;
    private int temp;
    private double intervalD;

    private int life;
    private TimeSpan remaining;
    private string timerCountdownText;

    void Update()
    {
        CheckIfEnergyWaitTimeOver();
    }

    void OnEnable()
    {
        LoadEnergyRefillTimer();
    }

    void OnDisable()
    {
        SaveEnergyRefillTimer();
    }
    void LoadEnergyRefillTimer()
    {
        life = PlayerPrefs.GetInt("Life");
        // With no saved timestamp, file time 0 (the year 1601) stands for long ago: a first run refills to full.
        LostTime = PlayerPrefs.GetString("SecondsLeft", "0");
    }

    void SaveEnergyRefillTimer()
    {
        PlayerPrefs.SetInt("Life", life);
        PlayerPrefs.SetString("SecondsLeft", LostTime);
    }
    public void CheckIfEnergyWaitTimeOver()
    {
        if (life < maxLife)
        {
            TimeSpan timeTaken = System.DateTime.Now - lostLifeTimeStamp;

            try
            {
                // Counts whole intervals since the timestamp: 12 seconds over a 5-second interval
                // gives 2.
                double intervalsPassedD = Math.Floor(timeTaken.TotalSeconds / newLifeInterval.TotalSeconds);
                amountOfIntervalsPassed = Convert.ToInt32(intervalsPassedD);
            }
            catch (OverflowException)
            {
                life = maxLife;
            }

            timerDisplay.text = string.Format("{0:D2}:{1:D2}", timeTaken.Minutes, timeTaken.Seconds);
            lifeDisplay.text = getAmountOfLives().ToString();

            if (amountOfIntervalsPassed + life >= maxLife)
            {
                life = maxLife;
            }
        }
    }

    private int getAmountOfLives()
    {
        return Mathf.Min(life + amountOfIntervalsPassed, maxLife);
    }
    public void MinusLife()
    {
        // The post-decrement compares the old value, so the timestamp is taken only when leaving
        // the full state. Later losses keep the first timestamp.
        if (life-- == maxLife)
        {
            lostLifeTimeStamp = DateTime.Now;
            SaveEnergyRefillTimer();
        }
    }

    /// <summary>
    /// Round-trips the timestamp through a Windows file-time string so it can be stored in
    /// PlayerPrefs.
    /// </summary>
    public string LostTime
    {
        get { return lostLifeTimeStamp.ToFileTime().ToString(); }
        set { lostLifeTimeStamp = DateTime.FromFileTime(Convert.ToInt64(value)); }
    }
    /// <summary>
    /// Deletes every PlayerPrefs key, not only the ones used here.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
    }
}
