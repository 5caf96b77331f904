/*
 * Stores the item last chosen by a buy button. When clicked, it force-unlocks every achievement or
 * adds 20 miracle pills; items with no case here do nothing.
 */
using UnityEngine;
 
public class GameStoreConfirm : MonoBehaviour {
 
	private BuyableItems buyableItem;
	
	public void SetItem(BuyableItems buyableItems)
	{
		this.buyableItem = buyableItems;
	}
	
	void OnMouseDown()
	{
		switch(this.buyableItem)
		{
		case BuyableItems.UnlockAwards: 
			AchievementsP.ForceUnlockAll();
			break;
		case BuyableItems.MiraclePills20: 
			MiraclePillSystem.AddQuantity(20);
			break;
		}
	}
 
}
