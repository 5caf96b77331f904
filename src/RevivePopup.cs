/*
 * Button handlers that pass the revive popup's accept and cancel choices on to the linked
 * PuzzleCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePopup : MonoBehaviour {

	public PuzzleCanvas canvas;
	public PopupModal popupModal;

	public void ClearTableReviveOkay ()
	{
		canvas.ClearTableReviveOkay ();
	}

	public void ClearTableReviveCancel ()
	{
		canvas.ClearTableReviveCancel ();
	}
}
