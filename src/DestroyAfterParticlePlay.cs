/*
 * Each frame, once this object's ParticleSystem has stopped playing, either deactivates or
 * destroys this object or its parent, depending on the two flags.
 */
using UnityEngine;

public class DestroyAfterParticlePlay : MonoBehaviour
{	
	public bool destroyParent = false;
	public bool disableRatherDestroy = true;
	void Update ()
	{
		if (!GetComponent<ParticleSystem> ().isPlaying) {			
			if (destroyParent) {
				if (disableRatherDestroy) {
					transform.parent.gameObject.SetActive(false);
				} else {
					Destroy (transform.parent.gameObject);					
				}

			} else {
				if (disableRatherDestroy) {
					transform.gameObject.SetActive (false);
				} else {
					Destroy (gameObject);
				}
			}
		}
	}
}
