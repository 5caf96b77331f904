/*
 * On a mouse press over this object's collider, calls the method named message on sendTo.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SendMessageOnMouseDown : MonoBehaviour {

	public string message;
	public GameObject sendTo;

	void OnMouseDown()
    {
        sendTo.SendMessage(message);
    }
}
