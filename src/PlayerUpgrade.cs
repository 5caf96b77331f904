/*
 * Holds the data for one purchasable upgrade: display text, a buyable flag, a price table and one
 * entry per upgrade level, with its name taken from the game object.
 */
using UnityEngine;

public class PlayerUpgrade : MonoBehaviour
{
    public string method = "Upgrade";
    public bool buyable = true;
    public string displayName;
    public string displayDescription;
    public bool importedNew;
    public int[] prices = new int[] { 500, 1100, 1800, 2600, 3500, 4500, 5600, 6800, 8100, 9500, 11000, 12600, 14300, 16100, 18000, 20000, 22100, 24300, 26600, 29000 };
    public string[] upgrade = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    
    public string GetName()
    {
        return this.transform.name;
    }

    /// <summary>
    /// The level count is the number of upgrade entries, twenty with the defaults, so resizing that
    /// array changes the maximum level.
    /// </summary>
    public int GetMaxLevel()
    {
        return upgrade.Length;
    }

    /// <summary>
    /// Always reads the first price, whatever level the upgrade has reached.
    /// </summary>
    public int GetPrice()
    {
        return prices[0];
    }
}
