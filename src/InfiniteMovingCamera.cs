/*
 * Scrolls this object, or its parent if it has one, opposite to movement at a deltaTime rate. When
 * it passes loopLimit it jumps back by that amount. The static canMove pauses all instances at
 * once.
 */
using UnityEngine;

public class InfiniteMovingCamera : MonoBehaviour {
    public static bool canMove = true;

	public static float movementSpeed = 20f;
	public bool invertedLimit;
	public Vector3 loopLimit = new Vector3(1,0,0);
	public Vector3 movement = new Vector3(1,0,0);
	
	// Update is called once per frame
	void Update () {
        if (!canMove) {
            return;
        }
		Transform newTranform = transform;

		if (transform.parent != null) {
			newTranform = transform.parent;	
		}

		// Position moves against movement, so a negative z movement makes z grow and hits the
		// non-inverted limit check.
		newTranform.position += (movement * - Time.deltaTime);
		if (invertedLimit) {
			if(movement.z != 0){
				if(newTranform.position.z < loopLimit.z){
					newTranform.position -= new Vector3(0,0,loopLimit.z);
				}
			}
		}else{
			if(movement.z != 0){
				// Example: loopLimit.z 10 and z reaching 10.1 wraps to 0.1. Only one wrap happens
				// per frame. The inverted branch handles only z.
				if(newTranform.position.z > loopLimit.z){
					newTranform.position -= new Vector3(0,0,loopLimit.z);
				}
			}
			if(movement.y != 0){
				if(newTranform.position.y > loopLimit.y){
					newTranform.position -= new Vector3(0,loopLimit.y,0);
				}
			}
		}
	}
}
