/*
 * Sets the Animator's Animate bool each frame to whether a BreadUI item is being dragged.
 */
using UnityEngine;

public class Basket : MonoBehaviour {
	
	void Update () {
		if (BreadUI.itemBeingDragged != null) {
			ShowUI (true);
		} else {
			ShowUI (false);
		}
	}

	public void ShowUI(bool status){
		gameObject.GetComponent<Animator> ().SetBool ("Animate", status);
	}
}
