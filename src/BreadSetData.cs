/*
 * A MonoBehaviour with no fields; its constructor, Start and Update are empty.
 */
using UnityEngine;

public class BreadSetData : MonoBehaviour {

	
	public BreadSetData () {
		
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
