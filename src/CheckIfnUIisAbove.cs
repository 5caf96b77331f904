/*
 * On a click where the first touch has just begun over a UI element, logs that, then casts a
 * physics ray from the main camera through the mouse position and logs the name of the first
 * collider hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class CheckIfnUIisAbove : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick (PointerEventData eventData)
	{

		if (Input.touchCount > 0)
		{  if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
		if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
		{
				Debug.Log("CONGRATS YOUR BLOCKING");
				
				   RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition );

					if (Physics.Raycast (ray, out hit)) {
					
						Debug.Log(hit.collider.transform.gameObject.name);
					}
		}
		}}
	
	}
}
