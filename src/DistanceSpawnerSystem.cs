/*
 * Calls a GenericSpawnerSystem each time the tracked object climbs a set height past the point of
 * the last spawn.
 */
using UnityEngine;

public class DistanceSpawnerSystem : MonoBehaviour {
    public GenericSpawnerSystem spawner;
    public Transform objectToDistance;
    public Vector3 distancePerSpawn = new Vector3(1000,1000,1000);

    Vector3 lastSpawnDistance = Vector3.zero;
    void Awake() {
        lastSpawnDistance = objectToDistance.position;
    }
    void Spawn() {
        lastSpawnDistance = objectToDistance.position;
        spawner.Spawn();
    }

    bool IsOutsideDistance() {
        Vector3 distance = objectToDistance.position - lastSpawnDistance;
        // Only upward y counts. Example: distancePerSpawn.y 5 with the last spawn at y 0 spawns
        // once the object passes y 5 and resets the mark there.
        if (distance.y > distancePerSpawn.y){ 
            return true;
        }
        return false;
    }

    void Update () {
        if (spawner.spawnData.Length <= 0) {
            return;
        }
        if (!MiniGameEngine.current.startGame) {
            return;
        }
        // Delete destroys every registered GameEntity, but only while the game is started and
        // spawn data exists, because the early returns above skip it.
        if (Input.GetKeyDown(KeyCode.Delete)) {
            GameEntity.RemoveEntityAll();
        }
        if (IsOutsideDistance()) {
            Spawn();
        }
    }
}
