/*
 * A component that only stores an array of pointer transforms set in the editor.
 */
using UnityEngine;

public class MapChapter : MonoBehaviour
{
	public Transform[] mapPointers;
}
