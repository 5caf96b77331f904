/*
 * While the pointer is held on this UI element, calls mover.MoveSpeedUp once per frame; releasing
 * stops the calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpeedUpLiftButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public PuzzlePushMover mover;
	private bool startHold;

	public void OnPointerDown(PointerEventData eventData)
	{
		StartCoroutine(HoldCoroutine());
	}

	private IEnumerator HoldCoroutine()
	{
		startHold = true;
		
		// Every press starts its own coroutine. All of them share startHold, so they end together
		// on the frame after release.
		while (startHold)
		{
			mover.MoveSpeedUp();
			yield return null;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		startHold = false;
	}
}
