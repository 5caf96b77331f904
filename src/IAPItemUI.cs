/*
 * Marks a shop tile as a real-money product: itemReference is the product that BuyScript buys
 * through IAPHandler.
 */
using UnityEngine;

public class IAPItemUI : MonoBehaviour
{
    public IAPItem itemReference;
}
