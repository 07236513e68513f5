// Stands in for the simple ObjectPool script that src/ObjectPoolExtensions.cs wraps: pools of
// inactive instances per prefab component, kept under one "_ObjectPool" object.
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool : MonoBehaviour
{
	static ObjectPool s_cInstance;

	readonly Dictionary<Component, List<Component>> m_dicPooled = new Dictionary<Component, List<Component>>();
	readonly Dictionary<Component, Component> m_dicSpawned = new Dictionary<Component, Component>();

	static ObjectPool Instance
	{
		get
		{
			if (s_cInstance == null)
			{
				GameObject go = new GameObject("_ObjectPool");
				DontDestroyOnLoad(go);
				s_cInstance = go.AddComponent<ObjectPool>();
			}
			return s_cInstance;
		}
	}

	public static void CreatePool<T>(T prefab) where T : Component
	{
		CreatePool(prefab, 0);
	}

	/// <summary>
	/// Makes the pool once; only then are preLoadCount inactive instances made.
	/// </summary>
	public static void CreatePool<T>(T prefab, int preLoadCount) where T : Component
	{
		if (Instance.m_dicPooled.ContainsKey(prefab))
		{
			return;
		}
		List<Component> list = new List<Component>();
		Instance.m_dicPooled.Add(prefab, list);
		for (int i = 0; i < preLoadCount; i++)
		{
			T obj = Instantiate(prefab);
			obj.transform.parent = Instance.transform;
			obj.gameObject.SetActive(false);
			list.Add(obj);
		}
	}

	/// <summary>
	/// Reuses a pooled instance (activated, placed in the scene root) or makes a new one. Without a
	/// pool for the prefab, the new instance is not tracked.
	/// </summary>
	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		if (!Instance.m_dicPooled.TryGetValue(prefab, out list))
		{
			return Instantiate(prefab, position, rotation);
		}
		T obj = null;
		while (obj == null && list.Count > 0)
		{
			obj = list[0] as T;
			list.RemoveAt(0);
		}
		if (obj == null)
		{
			obj = Instantiate(prefab, position, rotation);
		}
		else
		{
			obj.transform.parent = null;
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.gameObject.SetActive(true);
		}
		Instance.m_dicSpawned[obj] = prefab;
		return obj;
	}

	/// <summary>
	/// Returns a spawned instance to its pool, inactive; anything not spawned from a pool is
	/// destroyed.
	/// </summary>
	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (!Instance.m_dicSpawned.TryGetValue(obj, out prefab))
		{
			Destroy(obj.gameObject);
			return;
		}
		Instance.m_dicSpawned.Remove(obj);
		Instance.m_dicPooled[prefab].Add(obj);
		obj.transform.parent = Instance.transform;
		obj.gameObject.SetActive(false);
	}

	/// <summary>
	/// The number of inactive instances waiting in the prefab's pool.
	/// </summary>
	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		return Instance.m_dicPooled.TryGetValue(prefab, out list) ? list.Count : 0;
	}
}
