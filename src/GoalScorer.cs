/*
 * Trigger that deactivates anything entering it, plays a collect particle on it, and adds one
 * point.
 */
using UnityEngine;

public class GoalScorer : MonoBehaviour {
    void OnTriggerEnter(Collider other) {
        GameEntity item = other.transform.GetComponent<GameEntity>();
        other.gameObject.SetActive(false);
        ParticleLibrary.CreateParticle("collect", other.gameObject);
        MiniGameEngine.current.AddScore(1);
    }
}
