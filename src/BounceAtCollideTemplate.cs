/*
 * Moves an enemy's motion off whatever it hits and turns its model toward where it is heading. It
 * works on the EnemyTemplate speed on the same object; that component moves by this speed on later
 * frames. Hits on objects tagged Player are counted against a limit that is reset each time the
 * object is enabled.
 */
using UnityEngine;

public class BounceAtCollideTemplate : MonoBehaviour {
    public bool pongBounce;
    public int bounceLimit = -1;
    /// <summary>
    /// Countdown copy of bounceLimit. A negative value means there is no limit. OnEnable restores
    /// it, so an object that is reused starts again with the full count.
    /// </summary>
    int bounceLimitCurrent = -1;
    EnemyTemplate enemy;
    public GameEntity entity;
    void OnEnable () {
        bounceLimitCurrent = bounceLimit;
    }
	void Awake () {
        enemy = GetComponent<EnemyTemplate>();
        lastPosition = transform.position;

    }

    /// <summary>
    /// Rotates the animator's transform toward the horizontal speed. The speed is first turned by
    /// the first camera's yaw, so the facing is relative to that camera. The turn is smoothed at a
    /// factor of deltaTime*10, and nothing is done while the x and z speed are both zero.
    /// </summary>
    void LateUpdate() {
        if (enemy.speed.x != 0 || enemy.speed.z != 0) { 
            Vector3 lookAt = new Vector3(enemy.speed.x, 0, enemy.speed.z);
            lookAt = Quaternion.Euler(0, Camera.allCameras[0].transform.eulerAngles.y, 0) * lookAt;
            Quaternion moveAngle = Quaternion.LookRotation(lookAt);
            enemy.animator.transform.rotation = Quaternion.Lerp(enemy.animator.transform.rotation, moveAngle, Time.deltaTime * 10);
            Debug.Log("moveAngle" + moveAngle.eulerAngles);
        }
    }
    public Vector3 lastPosition = Vector3.zero;
    public Vector3 movement = Vector3.zero;
    /// <summary>
    /// Smooths the per-call change in local position into movement and feeds it to the entity's
    /// animator. X is sent as an absolute value scaled by 8, and y and z are scaled by 4.
    /// lastPosition must be updated last so the next call measures only its own step.
    /// </summary>
    public void CheckForAnimation() {
        movement = Vector3.Lerp(movement, transform.localPosition - lastPosition, Time.deltaTime*10);
        if (entity.animator != null) {
            entity.animator.SetFloat("MovementX", Mathf.Abs(movement.x * 8));
            entity.animator.SetFloat("MovementY", movement.y * 4);
            entity.animator.SetFloat("MovementZ", movement.z * 4);
        }
        lastPosition = transform.localPosition;
    }

    void OnCollisionEnter(Collision collision) {
        ParticleLibrary.CreateParticle("hit", gameObject);

        Vector3 normal  =  collision.contacts[0].normal;
        Debug.Log(normal);

        // Only the first contact's normal is used. When it points at least as much along x as
        // along z, the x speed is reversed, so side walls reflect the enemy.
        if (Mathf.Abs(normal.z) > Mathf.Abs(normal.x)) {
        }else {
            enemy.speed.x *= -1;
        }
        if (collision.transform.tag == "Player") {
            // Example: bounceLimit 2 disables the object on the second player hit, 0 or 1 disables
            // it on the first, and -1 never does.
            if (bounceLimitCurrent >= 0) {
                bounceLimitCurrent--;
                if (bounceLimitCurrent <= 0) {
                    ParticleLibrary.CreateParticle("damage", gameObject);
                    gameObject.SetActive(false);
                    return;
                }
            }
            PongPaddle pongPaddle = collision.transform.GetComponent<PongPaddle>();
            if (pongPaddle != null) {
                // A paddle hit keeps the z speed's size and sets its sign: negative for the second
                // paddle, positive for any other paddle.
                if (pongPaddle.secondPaddle) {
                    enemy.speed.z = -Mathf.Abs(enemy.speed.z);
                }else {
                    enemy.speed.z = Mathf.Abs(enemy.speed.z); 
                }
            }
        }
    }
}
