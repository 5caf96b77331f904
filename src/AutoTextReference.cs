using UnityEngine;

public class AutoTextReference : MonoBehaviour {

    public AutoType autoType;

	//Pass to functions to AutoType component

	public void StartAutoType() {
		autoType.StartType ();
	}

	public void SkipAutoType() {
		autoType.SkipToNextText ();
	}

}
