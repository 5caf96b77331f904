using UnityEngine;

public class AnimatorStartFrame : MonoBehaviour
{
	public int startFrame;
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<Animator> ().ForceStateNormalizedTime (startFrame * 0.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
