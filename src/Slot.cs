using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One slot of the custom bread set. A bought bread piece dropped on it stays in it; a piece
/// already there moves to the slot the dropped one came from, or back to its list.
/// </summary>
public class Slot : MonoBehaviour, IDropHandler
{
	/// <summary>
	/// The bread id of the piece in this slot; read only while the slot holds one.
	/// </summary>
	public int index
	{
		get
		{
			return transform.GetChild(0).GetComponent<BreadUI>().data.index;
		}
	}

	/// <summary>
	/// The drop of a dragged piece on this slot: comes between the piece's last OnDrag and its
	/// OnEndDrag, so the piece finds onSlot set and stays.
	/// </summary>
	public void OnDrop(PointerEventData eventData)
	{
		// Nothing is dragged when the piece refused the drag (not bought).
		if (BreadUI.itemBeingDragged == null)
		{
			return;
		}
		if (transform.childCount > 0)
		{
			Transform held = transform.GetChild(0);
			if (BreadUI.onItemBeingDraggedSlot != null)
			{
				held.SetParent(BreadUI.onItemBeingDraggedSlot);
				held.localPosition = Vector3.zero;
			}
			else
			{
				held.GetComponent<BreadUI>().ResetPosition();
			}
		}
		BreadUI.itemBeingDragged.GetComponent<BreadUI>().onSlot = true;
		BreadUI.itemBeingDragged.transform.SetParent(transform);
		BreadUI.itemBeingDragged.transform.localPosition = Vector3.zero;
	}
}
