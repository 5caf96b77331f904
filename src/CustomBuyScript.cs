/*
 * Caches the BuyScript required on the same object at Start and holds an inspector-set amount and
 * price.
 */
using UnityEngine;

[RequireComponent(typeof(BuyScript))]
public class CustomBuyScript : MonoBehaviour {
	private BuyScript buyScript;
	[Header("ammount: can be changed to index for an item or whatever")]
	public int ammount;

	public int price;

	void Start () {
		buyScript = GetComponent<BuyScript>();
	}
}
