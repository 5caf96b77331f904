using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeUI : MonoBehaviour
{
    // Reference to the SkillLoader instance
    public SkillLoader skillLoader;
    // Upgrade Index in PuzzleUpgradeSystem
    public int index;
    #region UI
    // UI Elements
    public Text skillName;
    public Text        skillLevel;
    public Text        skillDescription;
    public Image       skillImage;
    public Text        skillMaxLevelText;
    public Text        upgradeText;
    // Level Indicators
    public Toggle[] levelIndicator = new Toggle[20];
    public GameObject canBeBought;
    #endregion
    #region Parameters
    // Stats
    private int level;
    private int maxLevel;
    private int[] levelCosts = null;
    #endregion

    private void OnEnable()
    {
        StartCoroutine(UpdateBalloonNotificationCoroutine());
    }
    // Update balloon notifications when this object is activated
    IEnumerator UpdateBalloonNotificationCoroutine()
    {
        yield return new WaitForEndOfFrame();
        UpdateBalloonNotification();
    }
    #region Functions
    // Return Current Level
    public int GetCurrentLevel()
    {
        return level;
    }
    // Return MaxLevel
    public int GetMaxLevel()
    {
        return maxLevel;
    }
    // Return The Name of the Upgrade
    public string GetName()
    {
        return skillLoader.puzzleUpgradeSystem.upgrades[index].name;
    }
    // Load Data
    public void LoadData()
    {
        // Reset First all Toggles to Zero
        foreach (Toggle t in levelIndicator)
            t.isOn = false;
        // Get Corresponding Index based on the Upgrade Index
        Upgrade currentUpgrade = skillLoader.puzzleUpgradeSystem.upgrades[index];
        skillName.text = currentUpgrade.playerUpgrade.displayName;
        skillDescription.text = currentUpgrade.playerUpgrade.displayDescription;
        skillImage.sprite = currentUpgrade.sprite;
        // Get appropriate maximum level UpgradeValues
        maxLevel = currentUpgrade.playerUpgrade.GetMaxLevel();
        levelCosts = currentUpgrade.playerUpgrade.prices;
        // Set MaxLevelText
        skillMaxLevelText.text = maxLevel.ToString();
        level = 0;
        if (!PlayerPrefs.HasKey("Skill_" + currentUpgrade.name))
            level = 0;
        else
            level = PlayerPrefs.GetInt("Skill_" + currentUpgrade.name);
        if (level > maxLevel)
            level = maxLevel;
        // Hide the indicators beyond the maxLevel for this Upgrade
        int realLevel = 0;
        if (maxLevel != 20)
        {
            for (int i = 1; i <= 20 - maxLevel; i++)
            {
                if (i == 20)
                    break;
                levelIndicator[i].gameObject.SetActive(false);
            }
        }
        int counter = 0;
        // Turn on one active indicator per level
        while (realLevel < level)
        {
            if (levelIndicator[counter].IsActive())
            {
                levelIndicator[counter].isOn = true;
                ++realLevel;
            }
            ++counter;
        }
        // Check if Max Level is reached
        if (CheckIfMaxLevelReached())
        {
            upgradeText.text = "MAX";
            canBeBought.SetActive(false);
        }
        else
        {
            upgradeText.text = string.Format("{0:N0}", GetUpgradeCost());
            CheckBalloonNotification();
        }
    }
    // BALLOON NOTIFICATION
    void UpdateBalloonNotification()
    {
        if (!gameObject.activeSelf)
            return;
        if (CheckIfMaxLevelReached())
        {
            canBeBought.SetActive(false);
        }
        else
        {
            if (PlayerInfo.Instance.PlayerBreadCurrency >= GetUpgradeCost())
            {
                canBeBought.SetActive(true);
            }
            else
            {
                canBeBought.SetActive(false);
            }
        }
    }
    // Update Balloon Notifications for each member
    void CheckBalloonNotification()
    {
        UpgradeUI[] upgradeUIs = FindObjectsOfType<UpgradeUI>();

        foreach (UpgradeUI upgradeUI in upgradeUIs)
        {
            upgradeUI.UpdateBalloonNotification();
        }
    }
    // If max level is reached return true
    public bool CheckIfMaxLevelReached()
    {
        if (level >= maxLevel)
        {
            Debug.Log("REACHED MAX LEVEL");
            return true;
        }
        return false;
    }
    // Return Upgrade Cost based on Skill
    public int GetUpgradeCost()
    {
        return levelCosts[level];
    }
    #endregion
}
