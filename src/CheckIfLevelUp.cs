using UnityEngine;
using UnityEngine.UI;
public class CheckIfLevelUp : MonoBehaviour {
	public UIManager manager;
	// Use this for initialization
    void Awake() 
    {
    }
}
