/*
 * Serializable description of one in-app purchase entry: its display texts, icon, reward amount,
 * price text and product type. It also holds a general product name and separate Apple, Google
 * Play and Amazon names. The constructor copies each of its thirteen arguments into the field of
 * the same meaning.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

[Serializable]
public class IAPItem {
    public string name;
    public Sprite icon;
    public int index = 0;
	public string displayName = string.Empty;
	public string displayDescription = string.Empty;
    public BuyableItemType buyableType;
    //Important to be assigned(The rest will automatically be assigned on startup)
    public ProductType productType = ProductType.Consumable;
    public int reward = 1000;
    public string price;
    public string productName = string.Empty;

	/// <summary>
	/// Each store-specific name sits beside the general productName. The TextArea attributes give
	/// each one a one-line text box in the Inspector.
	/// </summary>
	[Header("Apple specific productName")]
	[TextArea(1,1)]
	public string appleProductName;

	[Header("Google Play specific productName")]
	[TextArea(1,1)]
	public string googleProductName;

	[Header("Amazon specific productName")]
	[TextArea(1,1)]
	public string amazonProductName;

	public IAPItem(string name, int index, BuyableItemType buyableType, ProductType productType, int reward, string price, 
	               string productName, string displayName, string displayDescription, Sprite icon,
	               string appleProductName, string googleProductName, string amazonProductName)
    {
        this.name = name;
        this.index = index;
        this.buyableType = buyableType;
        this.productType = productType;
        this.reward = reward;
        this.price = price;
        this.productName = productName;
        this.displayName = displayName;
        this.displayDescription = displayDescription;
        this.icon = icon;
		this.appleProductName = appleProductName;
		this.googleProductName = googleProductName;
		this.amazonProductName = amazonProductName;
    }
}
