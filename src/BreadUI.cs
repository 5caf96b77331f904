/*
 * Lets a bought bread piece be dragged from its list into a slot and back again. OnBeginDrag lifts
 * the piece to the hierarchy root and publishes it, and the slot it came from, through static
 * fields. OnDrag makes it follow the pointer, and OnEndDrag returns it to startParent unless
 * onSlot is true by then. OnDrag clears onSlot on every frame, so the piece stays where it lands
 * only if onSlot is set again between the last drag frame and release. Clicking a piece that sits
 * in a slot sends it back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BreadUI : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler {

    /// <summary>
    /// Shared by every instance: while false, the click handler and all drag handlers return at
    /// once.
    /// </summary>
    public static bool allowClickDrag = true;
	/// <summary>
	/// Set at drag start and cleared at drag end, so it is null whenever no piece is being dragged.
	/// </summary>
	public static GameObject itemBeingDragged;
    public Bread data;
    public int index;
    public string breadName;
    public bool isBought;
    public Text text;
    public Image breadImage;
    public bool newlyBought;
    public GameObject newlyBoughtState;
    public bool onSlot, onSlotPreviously;
    public Transform startParent;
    Vector3 startPosition;
	/// <summary>
	/// Slot the piece sat in when the drag began; it stays null when the drag starts from the list,
	/// and is cleared at drag end.
	/// </summary>
	public static Transform onItemBeingDraggedSlot;
	
    void Update () {
    }

    public void LoadData()
    {
        index = data.index;
        breadName = data.itemname;
        isBought = data.isBought;
        breadImage.sprite = data.image;
        text.text = data.itemname;
    }

    public void CheckIfNewlyBought()
    {
        if (newlyBought)
        {
            newlyBoughtState.SetActive(true);
        }
        else
        {
            newlyBoughtState.SetActive(false);
        }
    }
    /// <summary>
    /// Needs startParent to be assigned; both slot flags are cleared so the piece counts as back in
    /// its list.
    /// </summary>
    public void ResetPosition()
    {
        onSlot = false;
        onSlotPreviously = false;
        transform.SetParent(startParent);
    }
    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!allowClickDrag)
        {
            return;
        }
        Debug.Log("yooohoo");
        if (onSlot)
        {
            ResetPosition();
        }
    }

    #endregion

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!allowClickDrag)
        {
            return;
        }
        if (!transform.GetComponent<BreadUI>().isBought)
        {
            return;
        }
        newlyBoughtState.SetActive(false);
        itemBeingDragged = gameObject;
		if(onSlot)
		{
			// Must be read before the reparent below, which loses the old parent.
			onItemBeingDraggedSlot = itemBeingDragged.transform.parent;
		}
        transform.SetParent(transform.root);
        // Lets pointer raycasts pass through the dragged piece to whatever lies beneath it; this
        // needs a CanvasGroup on the same object.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        if (!allowClickDrag)
        {
            return;
        }
        // Cleared before the isBought check, so even an unbought piece loses its slot flag on a
        // drag frame.
        onSlot = false;
        if (!transform.GetComponent<BreadUI>().isBought)
        {
            return;
        }
        transform.position =  Input.mousePosition;
    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!allowClickDrag)
        {
            return;
        }
        if (!transform.GetComponent<BreadUI>().isBought)
        {
            return;
        }
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // When dropped off a slot, the piece goes back to the list and the new badge returns if
        // newlyBought is still set.
        if (!onSlot)
        {
            transform.SetParent(startParent);
            CheckIfNewlyBought();
        }
        else
        {
            newlyBoughtState.SetActive(false);
        }
		onItemBeingDraggedSlot =null;
        itemBeingDragged = null;
    }

    #endregion
}
