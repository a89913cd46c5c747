// Stand-in for the pool manager: PoolManager.Pools["Name"] gives a pool (made on first use) that reuses despawned clones of a prefab.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly PoolTable Pools = new PoolTable();
}

public class PoolTable
{
	readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

	// A pool whose GameObject went with a scene load is made anew.
	public Pool this[string name]
	{
		get
		{
			Pool pool;
			if (!pools.TryGetValue(name, out pool) || pool == null)
			{
				pool = new GameObject("Pool_" + name).AddComponent<Pool>();
				pool.poolName = name;
				pools[name] = pool;
			}
			return pool;
		}
	}
}

public class Pool : MonoBehaviour
{
	public string poolName;
	readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();   // clone -> its prefab
	readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>();
	readonly HashSet<GameObject> spawned = new HashSet<GameObject>();

	public GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		if (prefab == null) throw new System.ArgumentNullException("prefab", "Pool " + poolName + ": Spawn of a missing prefab");
		GameObject inst = null;
		List<GameObject> free;
		if (despawned.TryGetValue(prefab, out free))
		{
			free.RemoveAll(g => g == null);
			if (free.Count > 0) { inst = free[0]; free.RemoveAt(0); }
		}
		if (inst != null)
		{
			inst.transform.parent = null;   // at the scene's root, as a new clone
			inst.transform.position = pos;
			inst.transform.rotation = rot;
			inst.SetActive(true);
		}
		else
		{
			inst = (GameObject)Object.Instantiate(prefab, pos, rot);
			if (!inst.activeSelf) inst.SetActive(true);
			prefabOf[inst] = prefab;
		}
		spawned.Add(inst);
		return inst;
	}

	// Deactivates it where it stands and keeps it for the next Spawn of its prefab.
	public void Despawn(GameObject inst)
	{
		if (inst == null || !spawned.Remove(inst)) { if (inst != null) inst.SetActive(false); return; }
		inst.SetActive(false);
		List<GameObject> free;
		GameObject prefab = prefabOf[inst];
		if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<GameObject>();
		free.Add(inst);
	}
}
