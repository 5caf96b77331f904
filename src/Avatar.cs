/*
 * Holds one avatar's shop data and pose sprites, and builds a description that lists its upgrades.
 */
using UnityEngine;

public class Avatar : MonoBehaviour {

    public int index;

    public string itemname;

    public Sprite image;

    [TextArea(2,10)]
    public string description = "Description yadf";

    [TextArea(2, 10)]
    public string[] banter;

    public int price = 2000;

    public Upgrade[] extraUpgrades;

    public Sprite frameIdle;
    public Sprite frameThrow;
    public Sprite frameHappy;
    public Sprite framePocket;
    public Sprite frameLosing;
    public Sprite frameYes;
    public Sprite frameSad;

    /// <summary>
    /// Adds one blank line, then a yellow line for each upgrade with a level above zero; for
    /// example, level 2 named Speed adds "+2 Speed". With no such upgrade the plain description is
    /// returned.
    /// </summary>
    public string GetDescription() {
        string desc = description;
        bool first = true;
        foreach(Upgrade u in extraUpgrades) {
            if (u.level > 0) {
                if (first) {
                    desc += "\n";
                    first = false;
                }
                desc += "\n<color=yellow>+" + u.level + " " + u.playerUpgrade.displayName + "</color>";
            }
        }
        return desc;

    }
}
