using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of copies of the assets Resources.Load gives by name. A copy waiting in a pool is inactive;
/// Fetch hands out a waiting copy (or makes a new one), places, parents and activates it, and
/// ReturnManually puts it back. Copies stay where they were parented until fetched again.
/// </summary>
public static class ResourcePool
{
	private static Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// Makes sure the pool holds copies startIndex to startIndex + count - 1, so warm-ups spread over
	/// several frames (0, 5, 10, ...) add up, and a repeated warm-up makes nothing new.
	/// </summary>
	public static void Warmup(string name, int count, int startIndex)
	{
		List<GameObject> pool = GetPool(name);
		while (pool.Count < startIndex + count) {
			GameObject copy = MakeCopy(name);
			if (copy == null)
				return;
			copy.SetActive(false);
		}
	}

	public static GameObject Fetch(string name, Vector3 position, Quaternion rotation)
	{
		return Fetch(name, position, rotation, null);
	}

	/// <summary>
	/// A null parent puts the copy at the scene root. The copy keeps its own local scale, as a fresh
	/// Instantiate under a parent would.
	/// </summary>
	public static GameObject Fetch(string name, Vector3 position, Quaternion rotation, Transform parent)
	{
		GameObject item = null;
		foreach (GameObject candidate in GetPool(name)) {
			if (!candidate.activeSelf) {
				item = candidate;
				break;
			}
		}
		if (item == null) {
			item = MakeCopy(name);
			if (item == null)
				return null;
			item.SetActive(false);
		}

		Transform t = item.transform;
		Vector3 scale = t.localScale;
		t.parent = parent;
		t.position = position;
		t.rotation = rotation;
		t.localScale = scale;

		item.SetActive(true);
		return item;
	}

	/// <summary>
	/// Deactivates the copy so the next Fetch of its name can reuse it. An object no pool made (a
	/// scene object) is not the pool's to return and stays as it is.
	/// </summary>
	public static void ReturnManually(GameObject item)
	{
		if (item == null)
			return;
		foreach (List<GameObject> pool in _pools.Values) {
			if (pool.Contains(item)) {
				item.SetActive(false);
				return;
			}
		}
	}

	/// <summary>
	/// Destroys every copy and empties every pool (called before the scene is reloaded).
	/// </summary>
	public static void Destroy()
	{
		foreach (List<GameObject> pool in _pools.Values) {
			foreach (GameObject item in pool) {
				if (item != null) {
					Object.Destroy(item);
				}
			}
		}
		_pools.Clear();
	}

	/// <summary>
	/// The pool for a name, without copies that were destroyed meanwhile (for example by a scene
	/// reload).
	/// </summary>
	private static List<GameObject> GetPool(string name)
	{
		List<GameObject> pool;
		if (!_pools.TryGetValue(name, out pool)) {
			pool = new List<GameObject>();
			_pools[name] = pool;
		}
		for (int i = pool.Count - 1; i >= 0; i--) {
			if (pool[i] == null) {
				pool.RemoveAt(i);
			}
		}
		return pool;
	}

	private static GameObject MakeCopy(string name)
	{
		GameObject asset = Resources.Load(name) as GameObject;
		if (asset == null) {
			Debug.LogError("ResourcePool: no asset named " + name);
			return null;
		}
		GameObject copy = Object.Instantiate(asset) as GameObject;
		GetPool(name).Add(copy);
		return copy;
	}
}
