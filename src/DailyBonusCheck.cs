/*
 * Each LateUpdate sets the Animator's "Collect" flag to whether a daily reward is due, and
 * OpenDailyBonus opens the daily bonus popup.
 */
using UnityEngine;

public class DailyBonusCheck : MonoBehaviour {

    void LateUpdate()
    {
        if(DailyBonusScript.Instance.CheckIfRewardBool())
        {
            GetComponent<Animator>().SetBool("Collect", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Collect", false);
        }
    }

    public void OpenDailyBonus()
    {
        PopupSystem.Instance.Open(Popups.DailyBonus);
    }
}
