/*
 * Eases the first camera toward a target by closing a fraction of the remaining distance each
 * frame.
 */
using UnityEngine;

public class MoveCameraToPosition : MonoBehaviour 
{
	public float speed = 8;
	public Vector3 position;
	public bool useRealTime = true;
	private float lastRealTime;

	// Use this for initialization
	void Start () 
	{
		if(useRealTime)
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float time = 0;
		if(useRealTime)
			time = Time.realtimeSinceStartup - lastRealTime;
		else 
			time = Time.deltaTime ;

		// Real time keeps easing when Time.timeScale is zero; at 60 fps and speed 8, the fraction
		// is about 0.13 per frame.
		time *= speed;
		
		Camera.allCameras[0].transform.position = Vector3.Lerp(Camera.allCameras[0].transform.position, position, time);
		lastRealTime = Time.realtimeSinceStartup;
	}
}
