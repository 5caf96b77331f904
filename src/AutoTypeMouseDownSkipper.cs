using UnityEngine;

public class AutoTypeMouseDownSkipper : MonoBehaviour {
	public AutoType autoType;

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
            autoType.SkipToNextText ();
		}
	}
}
