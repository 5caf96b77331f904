/*
 * Runs the daily bonus popup. Each frame it resets the streak when a day was missed, then switches
 * between a collect state and a countdown to the next bonus. CollectBonus pays the next day of a
 * five-day streak, loaded from Resources, advances the counter and reschedules. After the fifth
 * day, a coroutine on the popup system waits for the reward popup to close, animates and pays an
 * extra bonus, then resets the streak. UpdateUI mirrors the counter onto the day toggles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class DailyBonusDisplay : MonoBehaviour {

    public Text timeLeftText;

    TimeSpan nextCheckTime;

    public Button collectButton;

    public GameObject collectBonus;
    public GameObject noCollectBonus;

    /// <summary>
    /// One toggle per streak day; the counter must not exceed this array's length, since UpdateUI
    /// indexes the array by the counter.
    /// </summary>
    public Toggle[] dailyBonusToggle = new Toggle[5];

    public Transform bonusBonusUI;
    public Text bonusMoneyText;
    public Text defaultText;

    bool resetUpdate = false;

    void OnEnable()
    {
        // Update is called directly so the right state and countdown show at once instead of one
        // frame later.
        UpdateUI(true);
        Update();
    }

    void UpdateUI(bool update)
    {
        if (update == false)
            return;
        for (int i = 0; i < dailyBonusToggle.Length; i++)
        {
            dailyBonusToggle[i].isOn = false;
        }
        // For example, a counter of 3 turns on toggles 0, 1 and 2 and leaves the rest off.
        for (int i = 0; i < PlayerInfo.Instance.DailyBonusCounter; i++)
        {
            dailyBonusToggle[i].isOn = true;
        }
    }

    public void ManualActivateBonusBonus()
    {
        PopupSystem.Instance.StartCoroutine(AnimateConsistentBonus());
    }

    void Update()
    {
        // Being more than one day past the due time resets the streak to zero before the due check
        // below.
        if(DailyBonusScript.Instance.CheckIfMissedABonus())
        {
            PlayerInfo.Instance.DailyBonusCounter = 0;
            UpdateUI(true);
        }

        if(DailyBonusScript.Instance.CheckIfRewardBool())
        {
            if (noCollectBonus.activeSelf == true)
                noCollectBonus.SetActive(false);
            if (collectBonus.activeSelf == false)
                collectBonus.SetActive(true);
            collectButton.interactable = true;
        }
        else
        {
            if (collectBonus.activeSelf == true)
                collectBonus.SetActive(false);
            if (noCollectBonus.activeSelf == false)
                noCollectBonus.SetActive(true);
            collectButton.interactable = false;
            nextCheckTime = (PlayerInfo.Instance.DailyBonusTime - System.DateTime.Now);
            timeLeftText.text = string.Format("{0:D2}h : {1:D2}m : {2:D2}s", nextCheckTime.Hours, nextCheckTime.Minutes, nextCheckTime.Seconds);
        }
    }

    public void CollectBonus()
    {
        // The day's reward is picked by the counter plus one; for example, a counter of 0 loads
        // "DAILY BONUS 1".
        GameObject dailyBonus = Resources.Load("Upgrades/Misc/DAILY BONUS " + (PlayerInfo.Instance.DailyBonusCounter + 1)) as GameObject;
        PopupSystem.Instance.Open(Popups.ReceiveReward);
        PlayerInfo.Instance.AddBreadCurrency(dailyBonus.GetComponent<PlayerUpgrade>().GetPrice());
        RewardItems.Instance.SetReward(dailyBonus.GetComponent<PlayerUpgrade>().GetPrice());
        PlayerInfo.Instance.DailyBonusCounter += 1;
        UpdateUI(true);

        if (PlayerInfo.Instance.DailyBonusCounter >= 5)
        {
            // The next bonus is scheduled at once, so the button closes while the bonus bonus
            // animates; a second tap would load a sixth day that does not exist. The animation runs
            // on the popup system, so closing this popup does not stop it before it pays and resets.
            DailyBonusScript.Instance.SetDailyBonusSchedule();
            PopupSystem.Instance.StartCoroutine(AnimateConsistentBonus());
        }
        else
        {
            UpdateUI(true);
            // This key is what lets the daily bonus script open this popup by itself on enable or
            // resume.
            PlayerPrefs.SetInt("FirstTimeCollectedDailyBonus", 1);
            DailyBonusScript.Instance.SetDailyBonusSchedule();
        }
    }

    IEnumerator AnimateConsistentBonus()
    {
        GameObject tempResourceObject = Resources.Load("Upgrades/Misc/DAILY BONUS BONUS") as GameObject;

        // The bonus animation does not start while the reward popup opened by CollectBonus is
        // still shown.
        while (PopupSystem.Instance.receivedReward.gameObject.activeSelf == true)
        {
            yield return new WaitForEndOfFrame();
        }


        bonusMoneyText.text = string.Format("{0:N0}", tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());

        float elapsedTime = 0;
        defaultText.gameObject.SetActive(false);
        bonusBonusUI.gameObject.SetActive(true);

        // All steps use unscaled time, so the animation runs even with the time scale at zero;
        // growing closes about a quarter of the gap per second times the frame time and snaps to
        // full size at 0.9 so the loop ends.
        Vector3 currentScale = bonusBonusUI.localScale;

        //ANIMATE
        while (currentScale.x < 1)
        {
            Vector3 newScale = new Vector3(1f, 1f, 1f);
            currentScale = bonusBonusUI.localScale;
            currentScale = Vector3.Lerp(currentScale, newScale, Time.unscaledDeltaTime * 4f);
            if (currentScale.x >= 0.9f)
            {
                currentScale = new Vector3(1f, 1f, 1f);
            }
            bonusBonusUI.localScale = currentScale;

            elapsedTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        elapsedTime = 0f;

        // The bonus is paid before the countdown, which only animates the shown number toward zero
        // over about one second.
        PlayerInfo.Instance.AddBreadCurrency(tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice());

        float tempPrice = tempResourceObject.GetComponent<PlayerUpgrade>().GetPrice();

        while (elapsedTime < 1)
        {
            tempPrice = Mathf.Lerp(tempPrice, 0, Time.unscaledDeltaTime * 2f);
            bonusMoneyText.text = ScoreText.ScoreConvertMoney(tempPrice);

            elapsedTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        bonusMoneyText.text = "0";

        elapsedTime = 0f;

        while (currentScale.x > 0)
        {
            Vector3 newScale = new Vector3(0f, 0f, 0f);
            currentScale = bonusBonusUI.localScale;
            // Shrinking uses a faster factor and snaps to zero at 0.1 so the loop ends.
            currentScale = Vector3.Lerp(currentScale, newScale, Time.unscaledDeltaTime * 7f);
            if (currentScale.x <= 0.1f)
            {
                currentScale = new Vector3(0f, 0f, 0f);
            }
            bonusBonusUI.localScale = currentScale;

            elapsedTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The streak reset and rescheduling happen only after the shrink finishes, so the next due
        // time is one day after the animation ends.
        PlayerInfo.Instance.DailyBonusCounter = 0;
        UpdateUI(true);
        defaultText.gameObject.SetActive(true);
        bonusBonusUI.gameObject.SetActive(false);

        DailyBonusScript.Instance.SetDailyBonusSchedule();
    }
}
