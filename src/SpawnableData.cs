/*
 * Fixed-size object pool for one prefab, filled once by Init and handed out in rotation by
 * GetSpawn.
 */
using UnityEngine;
[System.Serializable]
public class SpawnableData {
    public int spawnLimit = 3;
    public GameObject spawnObject;

    [HideInInspector]
    public int currentSpawn;
    public GameObject[] useableSpawn;

    public void Init() {
        useableSpawn = new GameObject[spawnLimit];
        // The template is active while cloning, so each clone runs Awake on creation. The clones
        // and then the template are switched off.
        spawnObject.SetActive(true);
        for (int i = 0; i < spawnLimit; ++i) {
            useableSpawn[i] = GameObject.Instantiate(spawnObject);
            useableSpawn[i].SetActive(false);
        }
        spawnObject.SetActive(false);
    }

    public int GetNextSpawn() {
        // Round robin over the pool. Example: spawnLimit 3 and currentSpawn 0 gives slot 1. A
        // spawnLimit of 0 throws on the modulo.
        return (currentSpawn + 1) % spawnLimit;
    }

    public void GotoNextSpawn() {
        currentSpawn++;
    }

    public bool CanSpawn() {
        if (!useableSpawn[GetNextSpawn()].activeSelf) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Activates and returns the next slot even if it is already active, so with 3 slots the fourth
    /// call reuses the first object handed out.
    /// </summary>
    public GameObject GetSpawn() {
            
        int spawnId = GetNextSpawn();

        useableSpawn[spawnId].SetActive(true);

        GotoNextSpawn();
        return useableSpawn[spawnId];
    }
}
