/*
 * Spins its transform every frame about one axis (Z first, then X, then Y) in local or world
 * space, at speed degrees per second.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour {
	public bool useZ;
	public bool useX;
	public bool useSelf;
	public float speed = 5.0f;

	float lastTime;

	void Awake()
	{
	}


	// Update is called once per frame
	void Update () {
		float rotateby = Time.deltaTime;
		// While the mini game is paused, real time is used instead. The first paused frame only
		// records the time, so it turns by zero.
		if(MiniGameEngine.isPaused){
			if(lastTime == 0){lastTime = Time.realtimeSinceStartup;}
			rotateby = Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
		}else{
			lastTime = 0;
		}
		if (useZ) {
			transform.Rotate (0, 0, speed * rotateby, (useSelf) ? Space.Self : Space.World);
		}else if (useX) {
			transform.Rotate (speed * rotateby, 0, 0, (useSelf) ? Space.Self : Space.World);
		} else {
			transform.Rotate (0, speed * rotateby, 0, (useSelf) ? Space.Self : Space.World);
		}
	}
}
