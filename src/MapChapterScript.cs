/*
 * A component that only stores one container transform for map pointers.
 */
using UnityEngine;

public class MapChapterScript : MonoBehaviour
{
	public Transform MapPointersContainer;
}
