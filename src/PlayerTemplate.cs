/*
 * Player entity that dies on touching an Enemy-tagged object, through either a rigidbody collision
 * or a CharacterController hit. Death deactivates it, spawns a "hit" particle and calls
 * PunishPlayer. Setting canDie to false ignores enemy contact.
 */
using UnityEngine;

public class PlayerTemplate : GameEntity
{
	public CharacterController controller;
	public Rigidbody rigid;
	public bool canDie = true;
	void OnCollisionEnter (Collision collision)
	{
		CheckCollider (collision.transform);
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		CheckCollider (hit.transform);
	}
	
	void CheckCollider (Transform hit)
	{
		if (hit.transform.transform.tag == "Enemy") {
			if (!canDie) {
				return;
			}
			
			//death!
			gameObject.SetActive (false);
			// The particle is placed from this object's transform, which is still readable after
			// deactivation.
			ParticleLibrary.CreateParticle ("hit", gameObject);
			MiniGameEngine.current.PunishPlayer ();
		}
	}
}
