/*
 * Pins the world z position to positionZ every frame.
 */
using UnityEngine;

public class LockAtZ : MonoBehaviour {
    public float positionZ;
    void Update() {
        transform.position = new Vector3(transform.position.x, transform.position.y, positionZ);       
    }
}
