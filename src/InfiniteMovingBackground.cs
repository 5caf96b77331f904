/*
 * Holds the switch that InfiniteMovingCamera reads: while canMove is false, the moving backgrounds stop.
 */
using UnityEngine;

public class InfiniteMovingBackground : MonoBehaviour {
	public static bool canMove = true;
}
