/*
 * Maps keys and mouse buttons to message names in the Inspector. Each frame every mapping is
 * polled and, on its press type, calls SendMessage on callbackReceiver.
 */
using UnityEngine;
[System.Serializable]
public class InputActionCallback {
	/// <summary>
	/// Key, message name, and whether it fires on press, release or every frame held.
	/// </summary>
	public KeyCode keycode;
	public string message;
	public KeyPressType keyPressType;
}
[System.Serializable]
public class InputTapActionCallback {
	/// <summary>
	/// Mouse button index (0 is left) with its message and press type.
	/// </summary>
	public int mouseCode;
	public string message;
	public KeyPressType keyPressType;
}


public class InputActionTemplate : MonoBehaviour {
	public GameObject callbackReceiver;
	public InputActionCallback[] callbacks;
	public InputTapActionCallback[] tapCallBacks;
	// Update is called once per frame
	void Update () {
		// More than one mapping can fire in the same frame. Held mappings send every frame while
		// pressed. SendMessage with default options logs an error when no receiver method matches.
		foreach(InputActionCallback callback in callbacks){
			switch(callback.keyPressType){
			case KeyPressType.Down:
				if(Input.GetKeyDown(callback.keycode)){
					callbackReceiver.SendMessage(callback.message);
				}
				break;
			case KeyPressType.Up:
				if(Input.GetKeyUp(callback.keycode)){
					callbackReceiver.SendMessage(callback.message);
				}
				break;
			case KeyPressType.Held:
				if(Input.GetKey(callback.keycode)){
					callbackReceiver.SendMessage(callback.message);
				}
				break;
			}
		}
		foreach(InputTapActionCallback callback in tapCallBacks){
			switch(callback.keyPressType){
				case KeyPressType.Down:
					if(Input.GetMouseButtonDown(callback.mouseCode)){
						callbackReceiver.SendMessage(callback.message);
					}
					break;
				case KeyPressType.Up:
					if(Input.GetMouseButtonUp(callback.mouseCode)){
						callbackReceiver.SendMessage(callback.message);
					}
					break;
				case KeyPressType.Held:
					if(Input.GetMouseButton(callback.mouseCode)){
						callbackReceiver.SendMessage(callback.message);
					}
					break;
			}
		}
	}
}
