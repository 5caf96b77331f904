/*
 * Enemy that moves by its speed, mirrored to match its facing, and optionally chases a target
 * along x. It punishes the player on contact and is disabled by spikes or by falling behind the
 * camera.
 */
using UnityEngine;

public class EnemyTemplate : GameEntity {
    public GameObject followTo;
    public Vector3 speed = Vector3.zero;
    public bool isLocalSpeed = false;
    public bool hasGravity = false;

    public bool canKill = true;

    Vector3 moveTo = Vector3.zero;
    void Update() {
        if (animator != null) {
            // While the animator is in its intro state the motion eases toward speed at
            // deltaTime*3. Otherwise it moves at full speed at once.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("intro")) {
                moveTo = Vector3.Lerp(moveTo, speed, Time.deltaTime * 3);
            }else {
                moveTo = speed;
            }
        }else {
            moveTo = speed;
        }

        // Motion is mirrored on x when the sprite is flipped by negative scale or yawed past 90
        // degrees.
        if (transform.localScale.x < 0) {
            moveTo.x *= -1;
        }else if (transform.eulerAngles.y > 90) {
            moveTo.x *= -1;
        }

        // A follow target overrides other motion. Only x is kept, set toward the target with the
        // size of speed.x, so y and z become zero.
        if (followTo != null) {
            Vector3 distance = transform.position - followTo.transform.position;
            moveTo = Vector3.zero; ;
            if (distance.x > 0) {
                moveTo.x = -speed.x;
            }
            if(distance.x <0){
                moveTo.x = speed.x;
            }
        }

        Move(moveTo, isLocalSpeed);
        if (hasGravity) {
            UpdateGravity();
        }
        CheckIfTooFar();
    }

    /// <summary>
    /// Hides the base check. Enemies are disabled, not destroyed, once more than 10 units behind
    /// the first camera on z.
    /// </summary>
    public new void CheckIfTooFar() {
        if ((transform.position - Camera.allCameras[0].transform.position).z < -10) {
            gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter(Collision collision) {
        CheckCollider(collision.transform);
    }

    void OnControllerColliderHit(ControllerColliderHit hit) {
        CheckCollider(hit.transform);
    }

    void CheckCollider(Transform hitTrans) {
        // Spikes disable the enemy even when canKill is false. Only a Player contact with canKill
        // set gives the hit particle and punishment.
        if (hitTrans.tag == "UniversalSpike") {
            gameObject.SetActive(false);
            return;
        }
        if (!canKill) {
            return;
        }
        if (hitTrans.tag != "Player") {  
            return;

        } 
        ParticleLibrary.CreateParticle("hit", gameObject);
        MiniGameEngine.current.PunishPlayer();
    }
}
