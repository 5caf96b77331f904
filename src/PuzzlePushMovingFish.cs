/*
 * Bobs the object along local z on a sine whose phase follows world x; a slower sine plus 0.3,
 * floored at zero, scales the swing and stills it at times.
 */
using UnityEngine;

public class PuzzlePushMovingFish : MonoBehaviour {

    void Update()
    {
        float seed = transform.position.x * 0.3f;
        float timing = seed + (Time.time * 5);

        float result = Mathf.Sin(timing);
        float sinSpeed = (Mathf.Sin(timing * 0.05f) + 0.3f);
        if (sinSpeed <= 0)
            sinSpeed = 0;
        result *= 0.02f * sinSpeed;

        transform.localPosition = new Vector3(0, 0, result);
    }
	
}
