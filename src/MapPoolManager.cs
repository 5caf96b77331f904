/*
 * On start, asks the shared PoolManager to create a pool of 50 copies of prefab, then collects
 * every direct child carrying a MissionButtonTest component into mapButtons. Instance finds the
 * scene's MapPoolManager on first access and caches it.
 */
using UnityEngine;

public class MapPoolManager : MonoBehaviour
{
    public GameObject prefab;
    public GameObject[] mapButtons;
    bool hasPopulatedList = false;

    static MapPoolManager _instance;
    public static MapPoolManager Instance
    {
        get
        {
            // Stays null if no MapPoolManager exists in the scene.
            if(_instance == null)
            {
                _instance = FindObjectOfType<MapPoolManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
        PoolManager.Instance.CreatePool(prefab, 50);
        // add buttons to an array
        int count = 0;
        // The first pass only counts matching children so the array can be sized exactly. The
        // second pass fills it in the same child order.
        foreach (Transform child in transform)
        {
            if (child.GetComponent<MissionButtonTest>())
            {
                count += 1;
            }
        }
        mapButtons = new GameObject[count];
        int i = 0;
        foreach (Transform child in transform)
        {
            if (child.GetComponent<MissionButtonTest>())
            {
                mapButtons[i] = child.gameObject;
                i += 1;
            }
        }
    }
}
