/*
 * While initializePosition is set, forces the ScrollRect's horizontal scroll to position each
 * LateUpdate.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour
{

	public bool initializePosition;
	public float position;

	void LateUpdate ()
	{
		if (initializePosition) {
			// Exact float comparison: the flag clears only on a frame where the read value already
			// equals position.
			if (gameObject.GetComponent<UnityEngine.UI.ScrollRect> ().horizontalNormalizedPosition != position) {
				gameObject.GetComponent<UnityEngine.UI.ScrollRect> ().horizontalNormalizedPosition = position;
			} else {
				initializePosition = false;	
			}
		}
	}
}
