/*
 * Any collision with this object punishes the player through the engine.
 */
using UnityEngine;

public class DeathAtCollideTrigger : MonoBehaviour {

    void OnCollisionEnter(Collision collision) {
        MiniGameEngine.current.PunishPlayer();
    }
}
