using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of copies of a prefab, made ahead by CreatePool. ReuseObject hands out a free copy,
/// active and placed; when the pool has none left (or none was made yet) it makes a new copy.
/// </summary>
public class PoolManager : MonoBehaviour
{
	private static PoolManager instance;

	private Dictionary<int, Queue<GameObject>> pools = new Dictionary<int, Queue<GameObject>>();

	public static PoolManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Object.FindObjectOfType(typeof(PoolManager)) as PoolManager);
			}
			return instance;
		}
	}

	public void CreatePool(GameObject prefab, int poolSize)
	{
		Queue<GameObject> pool = GetPool(prefab);
		for (int i = 0; i < poolSize; i++)
		{
			GameObject pooled = Object.Instantiate(prefab, base.transform);
			pooled.SetActive(false);
			pool.Enqueue(pooled);
		}
	}

	public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		Queue<GameObject> pool = GetPool(prefab);
		GameObject reused;
		if (pool.Count > 0)
		{
			reused = pool.Dequeue();
		}
		else
		{
			reused = Object.Instantiate(prefab, base.transform);
		}
		reused.SetActive(true);
		reused.transform.position = position;
		reused.transform.rotation = rotation;
		return reused;
	}

	private Queue<GameObject> GetPool(GameObject prefab)
	{
		int key = prefab.GetInstanceID();
		if (!pools.ContainsKey(key))
		{
			pools.Add(key, new Queue<GameObject>());
		}
		return pools[key];
	}
}
