/*
 * Defines two MonoBehaviour bases that add themselves to static registries when constructed, so
 * all live instances can be counted or destroyed together. GameEntity also gives subclasses shared
 * motion scaled by deltaTime and the engine's speedLevel, gravity, and cleanup once far from the
 * first camera. KillMe removes an instance from its list before destroying it, and bulk removal
 * loops over an array copy so that removal does not change the list being looped.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerEntity:MonoBehaviour {
    public static List<PlayerEntity> playerList = new List<PlayerEntity>();

    public PlayerEntity() {
        playerList.Add(this);
    }

    /// <summary>
    /// Clears the registry, which is static and so outlives scenes.
    /// </summary>
    public static void Init() {
        playerList.Clear();
    }

    public static void RemovePlayerAll() {

        Debug.Log("BEF playerList" + playerList.Count);

        // ToArray is needed because each KillMe removes from playerList during the loop.
        foreach (PlayerEntity entity in playerList.ToArray()) {
            entity.KillMe();
        }

        Debug.Log("NOW playerList" + playerList.Count);
    }
    public void RemovePlayer() {
        playerList.Remove(this);
    }

    public void KillMe() {
        RemovePlayer();
        Destroy(gameObject);
    }
}

public class GameEntity :MonoBehaviour{
    public Animator animator;
    public static List<GameEntity> entityList = new List<GameEntity>();

    public GameEntity(){
        entityList.Add(this);
    }

    public static void Init() {
        entityList.Clear();
    }

    public static int GetEntityCount() {
        return entityList.Count;
    }

    public static void RemoveEntityAll() {
      
        Debug.Log("BEF entityList"+ entityList.Count);

        foreach (GameEntity entity in entityList.ToArray()) {
            entity.KillMe();
        }

        Debug.Log("NOW entityList" + entityList.Count);
    }
    public void RemoveEntity() {
        entityList.Remove(this);
    }

    /// <summary>
    /// The entity is unregistered first, so the list stays right even if Destroy throws
    /// MissingReferenceException, which is swallowed.
    /// </summary>
    public void KillMe() {
        RemoveEntity();
        try{
            Destroy(gameObject);
        }catch (MissingReferenceException)
        {
        }
    }

    public void UpdateGravity() {
        float value = 16;
        Move(Vector3.down * value, false);
    }

    /// <summary>
    /// Example: speed 5, speedLevel 1, deltaTime 0.02 gives 5 * 0.02 * 2 = 0.2 units. isLocalSpeed
    /// picks local or world position.
    /// </summary>
    public void Move(Vector3 moveTo, bool isLocalSpeed) {
        moveTo = moveTo * Time.deltaTime * (MiniGameEngine.current.speedLevel+1); 
        if (isLocalSpeed) {
            transform.localPosition += moveTo;
        }else {
            transform.position += moveTo;
        }
    }

    /// <summary>
    /// Destroys the entity once it is 100 units or more from the first camera on x or y. Z is
    /// ignored.
    /// </summary>
    public void CheckIfTooFar() {
        Vector3 distance = transform.position - Camera.allCameras[0].transform.position;
        if(distance.x<100 && distance.x> -100 && distance.y<100 && distance.y>-100){ 

        }else{
            KillMe();
        }
    }
}
