/*
 * Handles pointer input on an empty area of the puzzle by forwarding it to the engine's tap
 * effect. Pressing plays a sound, arms the force for that pointer and shows a semi-visible bread.
 * Entering with a held press hides the ghosting preview. Releasing drops the current bread, or
 * releases the force if there is none. Each handler returns early once the engine's game has
 * ended.
 */
using UnityEngine;
using UnityEngine.EventSystems ;

public class DropBreadWhiteSpaceButton : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{
	public PuzzlerEngine engine;
	public void OnPointerEnter(PointerEventData eventData)
	{
		if (engine.puzzleCanvas.IsSpecialActivated()
		    || engine.gameEnded)
			return;
		
		// Only a press that the tap effect reports as held gets past here; with no tap effect at
		// all, the ghost is still hidden.
		if (engine.tapEffect != null && engine.tapEffect.isHeld () == false)
			return;
		
		engine.puzzleCanvas.ghostingObject.gameObject.SetActive(false);

		if (engine.tapEffect != null) {
			engine.tapEffect.SemiVisibleBread ();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (engine.gameEnded)
			return;

		if (engine.tapEffect != null && engine.tapEffect.currentDropBread != null) {
			engine.tapEffect.currentDropBread.Release();
		} else if (engine.tapEffect != null)
			engine.tapEffect.ReleaseForce ();
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (engine.gameEnded)
			return;
		
		UIAudioLibrary.PlaySound(engine.puzzleCanvas.preplace);
		
		if (engine.tapEffect != null) {
			engine.tapEffect.SetResetRotation(true);
			engine.tapEffect.SemiVisibleBread ();
			engine.tapEffect.ActivateForce (eventData.pointerId);
			// The preview bread takes its sprite from the Bread component found under the first
			// tile entry of the puzzle stack.
			if (engine.tapEffect.bread)
				engine.tapEffect.bread.sprite = engine.puzzleCanvas.puzzleStack.puzzleTile [0].tileValue.GetComponentInChildren<Bread>().image;
		}
	}
}
