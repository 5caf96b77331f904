using UnityEngine;

public class CheckIfOnScreen : MonoBehaviour {
	
void Start()
{

}
// Update is called once per frame
	void Update () {
	}
}
