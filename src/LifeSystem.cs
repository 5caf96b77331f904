/*
 * Keeps a count of lives that refills by one every timePerLife seconds up to maxLife, and shows
 * the count and a mm:ss countdown in two Text fields. OnEnable restores the count and the time of
 * the last disable from PlayerPrefs. On the first enable only, it credits lives for the time spent
 * away, then starts a coroutine that ticks once a second. OnDisable writes both values back. The
 * coroutine, the away-time check and AddLife share timer, which counts seconds toward the next
 * life. It is the game's one store of lives: Instance serves the cheat panel, the slot machine,
 * the free-replay video and PlayerInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LifeSystem : MonoBehaviour
{
    private static LifeSystem instance;

    public static LifeSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LifeSystem>();
            }
            return instance;
        }
    }

    private int life;
    /// <summary>
    /// The setter stores 0 for any zero or negative value, so PayLife at zero lives leaves the
    /// count at 0. There is no upper clamp here.
    /// </summary>
    public int Life
    {
        get
        {
            return life;
        }
        set
        {
            if (value <= 0)
            {
                life = 0;
            }
            else
            {
                life = value;
            }
        }
    }
    private int maxLife = 5;
    private int timePerLife = 15;
    private int timeLifeTotal;
    private int timer;
    private int seconds;
    private int minutes;
    public Text timeDisplay;
    public Text lifeDisplay;
    private bool checkedTimePassed;
    private long oldTime;

    /// <summary>
    /// Loops forever, once per second. Below maxLife it advances timer and shows the time left:
    /// with timePerLife 15 and timer 4, 11 seconds remain and the text reads 00:11. When timer
    /// reaches timePerLife, a life is added and the count restarts from zero.
    /// </summary>
    IEnumerator StartCountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (Life >= maxLife)
            {
                Debug.Log("still full");
                timeDisplay.text = "FULL";
                // Resetting while full makes the next lost life wait a whole interval.
                timer = 0;
            }
            else
            {
                Debug.Log("not full");
                timer++;

                seconds = (timePerLife - timer) % 60;
                minutes = ((timePerLife - timer) / 60) % 60;

                timeDisplay.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);

                if (timer == timePerLife)
                {
                    AddLife();
                    UpdateLifeDisplay();
                    timer = 0;
                }
            }
        }
    }
    private void OnEnable()
    {
        // The stored string is the DateTime binary form that OnDisable writes. A first run has
        // neither key: it starts full, with no time away.
        oldTime = Convert.ToInt64(PlayerPrefs.GetString("LostTime", DateTime.Now.ToBinary().ToString()));
        Life = PlayerPrefs.GetInt("PlayerLife", maxLife);

        // checkedTimePassed stays true for the component's lifetime, so away time is credited on
        // the first enable only, not after later disable/enable cycles.
        if (!checkedTimePassed)
        {
            CheckIfEnergyWaitTimeOver();
            checkedTimePassed = true;
        }

        StartCoroutine("StartCountDown");
    }
    private void OnDisable()
    {
        Debug.LogError("Saving-Data");

        PlayerPrefs.SetInt("PlayerLife", Life);
        // ToBinary keeps the DateTime kind, so FromBinary in CheckIfEnergyWaitTimeOver restores
        // the same local time.
        PlayerPrefs.SetString("LostTime", DateTime.Now.ToBinary().ToString());
    }
    /// <summary>
    /// Converts whole intervals of away time into lives and leaves the remainder in timer, so the
    /// countdown resumes partway. With timePerLife 15, secondsAway = 40 adds two lives and sets timer to 10.
    /// </summary>
    public void CheckIfEnergyWaitTimeOver()
    {
        DateTime lastDisableTime = DateTime.FromBinary(oldTime);
        Debug.Log("TIME OLD " + lastDisableTime);
        Debug.Log("TIME NOW " + System.DateTime.Now);
        TimeSpan timeTaken = System.DateTime.Now.Subtract(lastDisableTime);
        Debug.Log("TIME PASSED:" + timeTaken.Seconds);

        if (Life < maxLife)
        {
            // Whole intervals of the time away become lives, up to maxLife; the rest stays in
            // timer, so the countdown resumes partway.
            long secondsAway = (long)timeTaken.TotalSeconds;
            while (secondsAway >= timePerLife && Life < maxLife)
            {
                secondsAway -= timePerLife;
                AddLife();
            }
            timer = Life < maxLife ? (int)secondsAway : 0;
        }
        UpdateLifeDisplay();
    }
    void UpdateLifeDisplay()
    {
        lifeDisplay.text = Life.ToString();
    }

    public void PayLife()
    {
        Life--;
        UpdateLifeDisplay();
    }
    public void AddLife()
    {
        Life++;
        UpdateLifeDisplay();
    }

    public void AddLife(int amount)
    {
        Life += amount;
        UpdateLifeDisplay();
    }

    public void DeductLife(int amount)
    {
        Life -= amount;
        UpdateLifeDisplay();
    }

    public int GetCurrentLives()
    {
        return Life;
    }
}
