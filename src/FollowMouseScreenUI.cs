/*
 * Each frame moves this object to the mouse, converting the screen point onto the canvas plane
 * through the canvas camera.
 */
using UnityEngine;

public class FollowMouseScreenUI : MonoBehaviour {
	public Canvas canvas;

	void Update () {
		
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
		
		transform.position = canvas.transform.TransformPoint(localPoint);
	}
}
