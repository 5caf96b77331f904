/*
 * Keeps the daily bonus timing. From PlayerInfo's stored due time, it reports whether a reward is
 * due or a day was missed. SetDailyBonusSchedule moves the due time one day ahead and sets a
 * matching local notification. On enable and on resume, it opens the daily bonus popup when a
 * reward is due and the player has collected one before. The instance is found in the scene on
 * first access, and its object is renamed.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour
{
    protected static DailyBonusScript instance;

    protected DailyBonusScript()
    {
    }

    public static DailyBonusScript Instance
    {
        get
        {
            if (instance == null)
            {
                // Expects such a component in the scene; FindObjectOfType returns the first one it
                // finds.
                instance = FindObjectOfType<DailyBonusScript>();
                instance.gameObject.name = "[Daily Bonus Script]";
            }
            return instance;
        }
    }

    void OnApplicationPause(bool pauseState)
    {
        // A false pause state means the app has resumed.
        if (pauseState == false)
        {
            Debug.Log("Pause state is false");
            if (CheckIfCollectedFirstEverDailyBonus() == true && CheckIfRewardBool() == true)
            {
                Debug.Log("Show daily bonus popup");
                PopupSystem.Instance.Open(Popups.DailyBonus);
            }
        }
        else
        {
            Debug.Log("Pause state is true");
        }
    }

    void OnEnable()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<DailyBonusScript>();
            instance.gameObject.name = "[Daily Bonus Script]";
        }

        if (CheckIfCollectedFirstEverDailyBonus() == true && CheckIfRewardBool() == true)
        {   
            Debug.Log("Show daily bonus popup");
            PopupSystem.Instance.Open(Popups.DailyBonus);
        }       
    }

    bool CheckIfCollectedFirstEverDailyBonus()
    {
        if (PlayerPrefs.HasKey("FirstTimeCollectedDailyBonus"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OpenDailyBonusUI()
    {
        PopupSystem.Instance.Open(Popups.DailyBonus);
    }

    public bool CheckIfRewardBool()
    {
        if (DateTime.Now >= PlayerInfo.Instance.DailyBonusTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CheckIfMissedABonus()
    {
        // For example, a due time of noon on one day checked at 1 p.m. the next day gives about
        // -1.04 days, which counts as missed.
        if ((PlayerInfo.Instance.DailyBonusTime - System.DateTime.Now).TotalDays < -1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetDailyBonusSchedule()
    {
        PlayerInfo.Instance.DailyBonusTime = DateTime.Now.AddDays(1);

        // Notification 1 is cancelled first, so the reminder with that id is replaced rather than
        // added.
        LocalNotification.CancelNotification(1);

        ScheduleNotificationForiOSWithMessage("Something's Cookin' in the Oven. Get Your Daily Bonus now!", PlayerInfo.Instance.DailyBonusTime);
    }


    void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LocalNotification.SendNotification(1, fireDate - DateTime.Now, "What Bread!", text);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android uses a fixed 24-hour delay, matching the one-day due time just set.
            LocalNotification.SendNotification(1, new TimeSpan(24, 0, 0), "What Bread!", "Something's Cookin' in the Oven. Get Your Daily Bonus now!");
        }
    }
}
