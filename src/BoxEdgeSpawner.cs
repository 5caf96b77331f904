/*
 * Picks a random spawn point on one edge of a box whose corners are set by transforms. The enabled
 * edges go into a pool, and Top is added twice so it is chosen more often. A point is then
 * interpolated at a random fraction along the chosen edge. The chosen edge is stored in
 * spawnPosition, and GetSpawnPosition reads it back after a GetSpawnPoint call.
 */
using UnityEngine;

public class BoxEdgeSpawner : MonoBehaviour
{
	public Transform spawnTransformUpperTopLeft;
	public Transform spawnTransformUpperTopRight;
	
	public Transform spawnTransformTopLeft;
	public Transform spawnTransformTopRight;
	public Transform spawnTransformBottomLeft;
	public Transform spawnTransformBottomRight;
	
	public bool spawnTop = true;
	public bool spawnBottom = true;
	public bool spawnLeft = true;
	public bool spawnRight = true;

	SpawnPosition spawnPosition;
	
	public Vector3 GetSpawnPoint()
	{
		return GetSpawnPoint (false);
	}

    public Vector3 GetSpawnPoint(bool topOnly)
    {
        // possiblePos has six slots, but at most five are filled: Top twice, then Bottom, Left and
        // Right.
        int posCount = 0;
        int[] possiblePos = new int[6];

        if (topOnly)
        {
            possiblePos[posCount++] = (int)SpawnPosition.Top;
        } else
        {
            //the top is weighted so more often than not the bread spawn from the top
            if (spawnTop)
            {
                // Top goes in twice. With all four edges enabled, Top has a 2/5 chance and each
                // other edge 1/5.
                possiblePos[posCount++] = (int)SpawnPosition.Top;
            }
            if (spawnTop)
            {
                possiblePos[posCount++] = (int)SpawnPosition.Top;
            }
            if (spawnBottom)
            {
                possiblePos[posCount++] = (int)SpawnPosition.Bottom;
            }
            if (spawnLeft)
            {
                possiblePos[posCount++] = (int)SpawnPosition.Left;
            }
            if (spawnRight)
            {
                possiblePos[posCount++] = (int)SpawnPosition.Right;
            }
        }


		// If every edge is disabled and topOnly is false, the method records None and returns
		// Vector3.zero. Callers can check GetSpawnPosition to tell this apart from a real point at
		// the origin.
		if (posCount == 0) {
			spawnPosition = SpawnPosition.None;
			return Vector3.zero;
		}
		// The global Unity random seed is shifted before and after the pick, which changes the
		// random sequence for every other user of Random.
		Random.seed += 62;
		spawnPosition = (SpawnPosition)possiblePos[Random.Range(0, posCount)];
		Debug.Log ("spawnPosition" + (int)spawnPosition);
		Random.seed += 23;
		// get Random position
		Vector3 spawnPos = Vector3.zero;
		switch (spawnPosition) {
			case SpawnPosition.Top:
				// The top edge runs between the UpperTop pair, not TopLeft/TopRight. Those two
				// only serve as the upper ends of the left and right edges.
				spawnPos = Vector3.Lerp (spawnTransformUpperTopLeft.position, spawnTransformUpperTopRight.position, Random.Range (0, 1.0f));break;
			case SpawnPosition.Bottom:
				spawnPos = Vector3.Lerp (spawnTransformBottomLeft.position, spawnTransformBottomRight.position, Random.Range (0, 1.0f));break;
			case SpawnPosition.Left:
				spawnPos = Vector3.Lerp (spawnTransformBottomLeft.position, spawnTransformTopLeft.position, Random.Range (0, 1.0f));break;
			case SpawnPosition.Right:
				spawnPos = Vector3.Lerp (spawnTransformBottomRight.position, spawnTransformTopRight.position, Random.Range (0, 1.0f));break;
		}
		
		return spawnPos;
		
	}
	
	/// <summary>
	/// Returns the edge picked by the most recent GetSpawnPoint call, or None when that call found
	/// no enabled edge.
	/// </summary>
	public SpawnPosition GetSpawnPosition()
	{
		return spawnPosition;
	}
}
