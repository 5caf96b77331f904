/*
 * When clicked, passes this button's item to the confirm object, which acts on the next confirm
 * click.
 */
using UnityEngine;
 
public class GameStoreBuy : MonoBehaviour {
 
	public BuyableItems buyableItem;
	public GameStoreConfirm gameStoreConfirm;
 
	void OnMouseDown()
	{
		gameStoreConfirm.SetItem(this.buyableItem);
	}
}
