/*
 * Calls spawner.Spawn each time this object takes a physics collision or a CharacterController
 * hit.
 */
using UnityEngine;

public class SpawnAtCollide : MonoBehaviour {

	public GenericSpawnerSystem spawner;

	void OnCollisionEnter(Collision collision)
	{
		CheckCollider (collision.transform);
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		CheckCollider (hit.transform);
	}

	void CheckCollider(Transform hitTrans)
	{
		spawner.Spawn ();
	}
}
