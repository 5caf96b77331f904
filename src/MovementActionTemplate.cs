using UnityEngine;

// Measures how its entity moves: movement follows the entity's change of local position each
// frame, smoothed the way BounceAtCollideTemplate does it (MovementAnimatorTilt tilts by it).
public class MovementActionTemplate : MonoBehaviour
{
	public GameEntity entity;
	public Vector3 movement = Vector3.zero;
	Vector3 lastPosition;

	void Awake()
	{
		lastPosition = entity.transform.localPosition;
	}

	void LateUpdate()
	{
		movement = Vector3.Lerp(movement, entity.transform.localPosition - lastPosition, Time.deltaTime * 10);
		lastPosition = entity.transform.localPosition;
	}
}
