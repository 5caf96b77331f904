/*
 * Declares empty Start and Update methods, so the component adds no behaviour.
 */
using UnityEngine;

public class GameSelectPane : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
