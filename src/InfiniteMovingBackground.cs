/*
 * Holds the moving backgrounds' switch, canMove; InfiniteMovingCamera keeps its own.
 */
using UnityEngine;

public class InfiniteMovingBackground : MonoBehaviour {
	public static bool canMove = true;
}
