/*
 * Describes a bread set with name, previews, price and extra upgrades; GetUpgrade turns upgrades
 * above level zero into yellow rich-text lines.
 */
using UnityEngine;

public class BreadSet : MonoBehaviour
{
	public int index;
	public string setName;
	public Sprite preview;
	public Sprite preview2;
	public Upgrade[] extraUpgrades;
	//for packs
	public int[] bunsID = new int[6];

	public int price = 1000;

    public string GetUpgrade()
    {
        string atr = string.Empty;
        bool first = true;
        if (this.extraUpgrades == null || this.extraUpgrades.Length <= 0)
        { return atr; }
        foreach (Upgrade extraUpgrade in this.extraUpgrades)
        {
            if (extraUpgrade.level > 0)
            {
                if (first) { first = false; }
                else { atr += "\n"; }
                // Levels 2, 0 and 1 give two lines, "+2 name" and "+1 name", joined by one
                // newline; null or empty input yields an empty string.
                atr += "<color=yellow>+" + extraUpgrade.level + " " + extraUpgrade.playerUpgrade.displayName + "</color>";
            }
        }
        return atr;
    }
}
