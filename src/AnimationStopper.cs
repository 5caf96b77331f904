/*
 * Holds isMoving, a single static flag shared across every scene and object.
 */
using UnityEngine;

public class AnimationStopper : MonoBehaviour
{
	public static bool isMoving;
}
