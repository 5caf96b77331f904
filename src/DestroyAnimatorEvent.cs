/*
 * Public parameterless methods that destroy this GameObject or its parent.
 */
using UnityEngine;

public class DestroyAnimatorEvent : MonoBehaviour
{
	
	public void DestroyThis ()
	{
		Destroy (gameObject);
	}

	public void DestroyParent ()
	{
		Destroy (transform.parent.gameObject);
	}
}
