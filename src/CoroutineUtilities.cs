using UnityEngine;
using System.Collections;

public static class CoroutineUtilities
{
	//delay is in seconds, even if game is paused.
	public static IEnumerator WaitForRealTime(float delay)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay)
		{
			yield return null;
		}
	}
}
