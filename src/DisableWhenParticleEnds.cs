/*
 * Deactivates its object once the assigned particle system has stopped.
 */
using UnityEngine;

public class DisableWhenParticleEnds : MonoBehaviour
{
	public ParticleSystem particleSystem;

	public void Update ()
	{
		if(!particleSystem.isStopped)
			return;
		gameObject.SetActive(false);
	}
}
