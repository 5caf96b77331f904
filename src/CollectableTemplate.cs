/*
 * Pickup that moves, optionally falls, and is destroyed when too far from the camera.
 */
using UnityEngine;

public class CollectableTemplate : GameEntity {
    public Vector3 speed = Vector3.zero;
    public bool isLocalSpeed = false;
    public bool hasGravity = false;

    void Update() {
        Move(speed, isLocalSpeed);
        if (hasGravity) {
            UpdateGravity();
        }
        CheckIfTooFar();
    }

    /// <summary>
    /// Only objects tagged Player collect it. Collecting spawns a particle on the player, adds one
    /// point, and destroys the pickup.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.transform.tag != "Player") {
            return;
        }
        ParticleLibrary.CreateParticle("collect", other.gameObject);
        MiniGameEngine.current.AddScore(1);
        KillMe();
    }
}
