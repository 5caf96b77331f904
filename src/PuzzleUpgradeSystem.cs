/*
 * Applies skill levels at start. Each level is read from PlayerPrefs under "Skill_" plus the
 * upgrade's name. It is raised by a matching upgrade on the solo character and on the selected
 * bread set. The total goes by SendMessage to the target's method named in playerUpgrade.
 * UpgradeSkillTemporary raises the first matching upgrade by one and resends it without saving.
 */
using UnityEngine;

public class PuzzleUpgradeSystem : MonoBehaviour {
    
    public Upgrade[] upgrades;

    // Use this for initialization
    void Start () {
        foreach (Upgrade upgrade in upgrades)
        {
            // A NullReferenceException is swallowed per upgrade, so one broken entry doesn't stop
            // the others.
            try
            {
                if (upgrade.upgradeObject != null)
                {
                    upgrade.level = 0;
                    if (PlayerPrefs.HasKey("Skill_" + upgrade.name))
                    {
                        upgrade.level = PlayerPrefs.GetInt("Skill_" + upgrade.name);
                    }

                    // For example, a stored level of 2 plus a character bonus of 1 and a bread
                    // bonus of 0 sends 3.
                    upgrade.level += LookForSimilarUpgrade(upgrade);
                    upgrade.level += LookForSimilarUpgradeBread(upgrade);
                    upgrade.upgradeObject.SendMessage(upgrade.playerUpgrade.method, upgrade.level);
                }
            } catch (System.NullReferenceException)
            {
            }
        }
    }

    private int LookForSimilarUpgrade(Upgrade lookFor)
    {
        try
        {
            foreach (Upgrade check in AssetList.Instance.SoloUserCharacter.extraUpgrades)
            {
                // The first entry with an equal playerUpgrade gives its level. A missing character
                // or list yields 0.
                if (check.playerUpgrade == lookFor.playerUpgrade)
                {
                    return check.level;
                }
            }
        } catch (System.NullReferenceException) { }
        return 0;
    }

    private int LookForSimilarUpgradeBread(Upgrade lookFor)
    {
        try
        {
            foreach (Upgrade check in AssetList.Instance.breadSet[AssetList.Instance.UserBreadSetID].extraUpgrades)
            {
                if (check.playerUpgrade == lookFor.playerUpgrade)
                {
                    return check.level;
                }
            }
        }
        catch (System.NullReferenceException) { }
        return 0;
    }

    public void UpgradeSkillTemporary(string skill) {
        foreach (Upgrade upgrade in upgrades) {
            if (upgrade.upgradeObject == null)
                continue;

            if (upgrade.name != skill)
                continue;

            upgrade.level++;
            upgrade.upgradeObject.SendMessage(upgrade.playerUpgrade.method, upgrade.level);
            break;
        }
    }

    public int debugLevel = -1;
}
