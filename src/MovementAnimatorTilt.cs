/*
 * Tilts the entity's animator around z in proportion to its horizontal movement, logging the
 * angles each frame.
 */
using UnityEngine;

public class MovementAnimatorTilt : MonoBehaviour 
{
	public MovementActionTemplate movement;

	void Update()
	{
		Vector3 rotation = movement.entity.animator.transform.localRotation.eulerAngles;
		
		// For example, a horizontal movement of 0.1 gives a 10-degree tilt.
		rotation.z = movement.movement.x * 100;

		Debug.Log(rotation);

		movement.entity.animator.transform.localRotation = Quaternion.Euler(rotation);	
	}
}
