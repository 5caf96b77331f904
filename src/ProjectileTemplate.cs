/*
 * Projectile that starts at its owner and moves its Rigidbody by speed each frame. On hitting an
 * Enemy-tagged object other than its owner, it deactivates both, spawns a "hit" particle and adds
 * 1 point.
 */
using UnityEngine;

public class ProjectileTemplate : GameEntity
{
	GameObject owner;
	public Vector3 speed = new Vector3 (1, 0, 0);
	
	/// <summary>
	/// Moves the projectile to the owner's position and stores the velocity and owner.
	/// </summary>
	public void Init (Vector3 speed, GameObject owner)
	{
		gameObject.transform.position = owner.transform.position;
		this.speed = speed;		
		this.owner = owner;		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Makes the x scale's sign follow the horizontal direction, so the projectile faces the
		// way it moves.
		Vector3 scaleVect = transform.localScale;
		scaleVect.x = Mathf.Abs (scaleVect.x);
		if (speed.x < 0) {
			scaleVect.x *= -1;
		}
		transform.localScale = scaleVect;
		// Movement is multiplied by speedLevel+1. Example: at speedLevel 2 the projectile moves
		// three times its base speed.
		transform.GetComponent<Rigidbody> ().MovePosition (transform.position + speed * Time.deltaTime * (MiniGameEngine.current.speedLevel + 1));
		CheckIfTooFar ();
	}
	
	void OnCollisionEnter (Collision collision)
	{
		// Collisions with the owner are ignored.
		if (owner == collision.gameObject)
			return;
		if (collision.transform.tag != "Enemy") {
			return;
		}
		GameEntity hitEntity = collision.gameObject.GetComponent<GameEntity> ();
		collision.gameObject.SetActive (false);
		
		ParticleLibrary.CreateParticle ("hit", collision.gameObject);
		MiniGameEngine.current.AddScore (1);
		
		gameObject.SetActive (false);
	}
}
