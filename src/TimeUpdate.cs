/*
 * Copies another text's content into this text every frame, mirroring it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeUpdate : MonoBehaviour {

    public Text text;
    public Text toCopyFrom;

	void Update () {
        text.text = toCopyFrom.text;
	}
}
