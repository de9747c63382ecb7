using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's pools, one per prefab name. Spawn reuses an inactive copy or makes a new one,
/// places it, activates it and returns its transform.
/// </summary>
public class PoolManager : MonoBehaviour {

	public GameObject[] prefabs;
	static Dictionary<string, GameObject> misPrefabs = new Dictionary<string, GameObject>();
	static Dictionary<string, List<GameObject>> misPools = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// The pools are static, so a reloaded scene starts them again from its own prefabs.
	/// </summary>
	void Awake () {
		misPrefabs.Clear();
		misPools.Clear();
		foreach (GameObject prefab in prefabs) {
			misPrefabs[prefab.name] = prefab;
		}
	}

	/// <summary>
	/// With no place given, the copy goes where the prefab stands.
	/// </summary>
	public static Transform Spawn(string name) {
		GameObject prefab = Busca(name);
		if (prefab == null) { return null; }
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static Transform Spawn(string name, Vector3 pos) {
		GameObject prefab = Busca(name);
		if (prefab == null) { return null; }
		return Spawn(prefab, pos, prefab.transform.rotation);
	}

	public static Transform Spawn(string name, Vector3 pos, Quaternion rot) {
		GameObject prefab = Busca(name);
		if (prefab == null) { return null; }
		return Spawn(prefab, pos, rot);
	}

	public static Transform Spawn(GameObject prefab, Vector3 pos) {
		return Spawn(prefab, pos, prefab.transform.rotation);
	}

	public static Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) {
		List<GameObject> pool;
		if (!misPools.TryGetValue(prefab.name, out pool)) {
			pool = new List<GameObject>();
			misPools[prefab.name] = pool;
		}
		pool.RemoveAll(item => item == null);
		foreach (GameObject item in pool) {
			if (!item.activeSelf) {
				item.transform.position = pos;
				item.transform.rotation = rot;
				item.SetActive(true);
				return item.transform;
			}
		}
		GameObject nuevo = Instantiate(prefab, pos, rot);
		nuevo.name = prefab.name;
		pool.Add(nuevo);
		return nuevo.transform;
	}

	/// <summary>
	/// Deactivates every copy of that pool; a pool not used yet has nothing to do.
	/// </summary>
	public static void ReciclePool(string name) {
		List<GameObject> pool;
		if (misPools.TryGetValue(name, out pool)) {
			foreach (GameObject item in pool) {
				if (item != null) { item.SetActive(false); }
			}
		}
	}

	static GameObject Busca(string name) {
		GameObject prefab;
		if (!misPrefabs.TryGetValue(name, out prefab)) {
			Debug.LogError("PoolManager: no hay pool para " + name);
		}
		return prefab;
	}
}
