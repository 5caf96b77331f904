using UnityEngine;

public class GameLoader :MonoBehaviour {
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        UpdateControl();
	}

    void UpdateControl() {
       
    }
}
