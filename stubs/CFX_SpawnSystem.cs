// Stand-in for the effects toolkit's spawn pool: hands out an instance of a prefab, reusing one
// that is free (inactive), and activates it when asked.
using System.Collections.Generic;
using UnityEngine;

public static class CFX_SpawnSystem
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject GetNextObject(GameObject sourceObj, bool activateObject = true)
	{
		if (!pools.TryGetValue(sourceObj, out List<GameObject> pool)) pools[sourceObj] = pool = new List<GameObject>();
		pool.RemoveAll(o => o == null);
		GameObject item = pool.Find(o => !o.activeSelf);
		if (item == null)
		{
			item = Object.Instantiate(sourceObj);
			item.SetActive(false);
			pool.Add(item);
		}
		if (activateObject) item.SetActive(true);
		return item;
	}
}
