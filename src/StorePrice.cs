/*
 * Holds a default price table of 20 entries whose steps grow by 100 each.
 */
using UnityEngine;

public class StorePrice : MonoBehaviour {


    public int[] prices = new int[] { 500, 1100, 1800, 2600, 3500, 4500, 5600, 6800, 8100, 9500, 11000, 12600, 14300, 16100, 18000, 20000, 22100, 24300, 26600, 29000 };
}
