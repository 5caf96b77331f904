/*
 * Spins this object each frame at 50 degrees per second times the lift's speed, around Z, X or Y
 * in that flag priority, and jitters it as a rolling pin while a puzzle column is full.
 */
using UnityEngine;

public class TableCog : MonoBehaviour {

    public bool reverse;
    public PuzzlePushMover lift;

    public bool useZ;
    public bool useX;
    public bool useSelf;

	public bool isRollingPin;

	float shake;

    void Awake()
    {
    }
    void Update()
    {

		// Hard coded movement cog
		float howFast = 50f;
		howFast*=lift.GetSpeed();


		if(reverse)
		howFast=-howFast;

		if(useZ)
		transform.Rotate(0,0,howFast*Time.deltaTime,useSelf?Space.Self:Space.World);
		else if(useX)
		transform.Rotate(howFast*Time.deltaTime,0,0,useSelf?Space.Self:Space.World);
		else
		transform.Rotate(0,howFast*Time.deltaTime,0,useSelf?Space.Self:Space.World);


		//Vibrate when a column is full
		if (isRollingPin)
		{
			// Reset every frame, so the local position returns to zero on frames without a shake
			// step.
			Vector3 selfPos = Vector3.zero;
			if (lift.engine.puzzleCanvas.AColumnIsFull())
			{
				shake += Time.deltaTime;
				float shakeInterval = 0.02f;
				if(shake>shakeInterval)
				{
					selfPos.z = Random.Range(0.02f,0.03f);
					
					if(Random.Range(0,2)==0)
						selfPos.z=-selfPos.z;
							
					// Subtracts after any reversal, e.g. lift speed 1 unreversed gives an extra 30
					// degrees per second around X.
					howFast -=20;
					transform.Rotate(howFast*Time.deltaTime,0,0,useSelf?Space.Self:Space.World);

					shake -=shakeInterval;
				}
			}

			transform.localPosition = selfPos;
		}
    }
	
}
