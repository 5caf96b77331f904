/*
 * Spawns pooled objects from SpawnableData entries at random spawn points. Start must run first to
 * build each point's entity list and fill the pools. Spawn can be gated by per-level counts: a
 * level moves on only when its count is used up and no GameEntity remains registered. Each point
 * tracks its spawned entities, so a point at its limit clears its old ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenericSpawnerSystem : MonoBehaviour {
    public SpawnableData[] spawnData;
    public List<GameEntity>[] spawnPointsEntities;
    public Transform[] spawnPoints;
    public int spawnLimitPerPoint = -1;
    public int amountPerSpawn = 1;

    [HideInInspector]
    public int spawnLevel;
    public int[] spawnLevelLimit;
    public int spawnCount;
    public int spawnCountOnLevel;
    public float percentToSpawnNone;
    public bool parentAfterSpawn = false;
    /// <summary>
    /// Resets the level count and advances the level, stopping at the last entry of
    /// spawnLevelLimit.
    /// </summary>
    void NextSpawnLevel() {
        spawnCountOnLevel = 0;
        if (spawnLevelLimit != null && spawnLevelLimit.Length > 0) {
            if (spawnLevel < spawnLevelLimit.Length - 1) {
                spawnLevel++;
            }
        }
    }

    void Start() {
        spawnPointsEntities = new List<GameEntity>[spawnPoints.Length];
        for (int i = 0; i < spawnPoints.Length; ++i) {
            spawnPointsEntities[i] = new List<GameEntity>();
        }

        for (int i = 0; i < spawnData.Length; ++i) {
            spawnData[i].Init();
        }
    }

    void ClearAllEntity(int spawnToId) {
        foreach (GameEntity entity in spawnPointsEntities[spawnToId].ToArray()) {
            entity.gameObject.SetActive(false);
        }
        spawnPointsEntities[spawnToId].Clear();
    }
    public bool Spawn() {
        if (spawnData.Length <= 0) {
            return false;
        }
        if (!MiniGameEngine.current.startGame) {
            return false;
        }
        if (spawnLevelLimit != null && spawnLevelLimit.Length > 0) {
            // The count is increased on each call that passes, so a limit of 3 allows four calls
            // (counts 0 to 3). After that, calls return false until the scene has no entities.
            if (spawnLevelLimit[spawnLevel] < spawnCountOnLevel) {
                if (GameEntity.GetEntityCount() == 0) {
                    NextSpawnLevel();
                }
                return false;
            }else {
                spawnCountOnLevel++;
            }
        }
        for (int i = 0; i < amountPerSpawn; ++i) {
            float randValue = 0;
            if (percentToSpawnNone > 0) {
                // Draws a float over spawnData.Length + percentToSpawnNone and aborts when it
                // falls past the data. Example: 3 entries and 1.0 give about a 25% chance to
                // abort, which also skips the rest of amountPerSpawn.
                randValue = Random.Range(0, spawnData.Length + percentToSpawnNone);
                if (randValue >= spawnData.Length) {
                    return false;
                }
            }else{
                randValue = Random.Range(0, spawnData.Length);
            }
            var spawn = spawnData[Random.Range(0,spawnData.Length)].GetSpawn();

            int spawnToId = Random.Range(0, spawnPoints.Length);
            var to = spawnPoints[spawnToId].transform;

            // Pooled objects are reused, so the returned object is first removed from every
            // point's list before being tracked again.
            foreach (List<GameEntity> pointEntities in spawnPointsEntities) {
                pointEntities.Remove(spawn.GetComponent<GameEntity>());
            }
            // Example: with limit 2 and two entities at the point, both are deactivated before the
            // new one is added.
            if (spawnLimitPerPoint > 0 && spawnPointsEntities[spawnToId].Count >= spawnLimitPerPoint) {
               
                ClearAllEntity(spawnToId);
            }
            spawnPointsEntities[spawnToId].Add(spawn.GetComponent<GameEntity>());

            spawn.transform.position = to.position;
            spawn.transform.rotation = to.rotation;
            // Scale is copied from the spawn point too, so a point with negative x scale spawns
            // mirrored objects.
            spawn.transform.localScale = to.localScale;  
            if (parentAfterSpawn) {
                spawn.transform.parent = to;
            }
            spawn.SetActive(true);
           
            spawnCount++;
        }
        return true;
    }


}
