using UnityEngine;

public class EXPanimation : MonoBehaviour 
{
	public GameObject characterPanel;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
