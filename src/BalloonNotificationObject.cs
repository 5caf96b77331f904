/*
 * Holds a reference to one Text and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;


public class BalloonNotificationObject : MonoBehaviour {
	public Text text;
}
