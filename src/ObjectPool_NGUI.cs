/*
 * Pools Component instances per prefab behind a lazily created singleton. Two dictionaries work
 * together: objectLookup maps each prefab to its idle instances, and prefabLookup maps each
 * currently spawned instance back to its prefab. CreatePool_NGUI registers a prefab and can
 * preload inactive clones under the pool object. Spawn_NGUI takes an idle instance from the front
 * of that list, or instantiates a new one, and records it in prefabLookup. Recycle_NGUI moves a
 * tracked instance back to the idle list and deactivates it, and destroys anything it does not
 * track. ObjectPoolRoot_NGUI.Awake should run before first use so that tr is set when the
 * singleton is created.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool_NGUI : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Assigned either by Awake or by the lazy getter below.
    /// </summary>
    private static ObjectPool_NGUI _instance;

    public static ObjectPool_NGUI instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            // With no instance yet, a new GameObject is placed under ObjectPoolRoot_NGUI.tr with a
            // reset local transform, so pooled objects inherit that root's space.
            GameObject go = new GameObject("_ObjectPool_NGUI");
            go.transform.parent = ObjectPoolRoot_NGUI.tr;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            _instance = go.AddComponent<ObjectPool_NGUI>();
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    #endregion

    //! key[prefab : value[instances ]]
    private Dictionary<Component, List<Component>> objectLookup = new Dictionary<Component, List<Component>>();

    //! key[instances : value[prefab ]]
    //! 管理prefab实例
    private Dictionary<Component, Component> prefabLookup = new Dictionary<Component, Component>();

    /// <summary>
    /// Clears only the bookkeeping and destroys no objects. After this, Recycle_NGUI on an instance
    /// spawned earlier finds no prefabLookup entry and destroys it.
    /// </summary>
    public static void Clear_NGUI()
    {
        instance.objectLookup.Clear();
        instance.prefabLookup.Clear();
    }

    /// <summary>
    /// Initialize a pool for the specified prefab.
    /// </summary>
    public static void CreatePool_NGUI<T>(T prefab) where T : Component
    {
        // Calling this again for a registered prefab does nothing.
        if (false == instance.objectLookup.ContainsKey(prefab))
        {
            instance.objectLookup.Add(prefab, new List<Component>());
        }
    }

    /// <summary>
    /// Initialize a pool for the specified prefab with a pre-load count.
    /// </summary>
    public static void CreatePool_NGUI<T>(T prefab, int preLoadCount) where T : Component
    {
        // Preloading happens only when the pool is newly created, so a second call with a larger
        // count adds no clones.
        if (false == instance.objectLookup.ContainsKey(prefab))
        {
            instance.objectLookup.Add(prefab, new List<Component>());

            if (0 < preLoadCount)
            {
                PreLoad_NGUI(prefab, preLoadCount);
            }
        }
    }

    /// <summary>
    /// Logs a warning and returns false when the prefab has no pool. Otherwise it appends
    /// preLoadCount inactive clones parked under the pool object; a count of zero or less adds
    /// nothing and still returns true.
    /// </summary>
    public static bool PreLoad_NGUI<T>(T prefab, int preLoadCount) where T : Component
    {
        if (instance.objectLookup.ContainsKey(prefab))
        {
            for (int i = 0; i < preLoadCount; i++)
            {
                T clone = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as T;
                instance.objectLookup[prefab].Add(clone);
                clone.transform.parent = instance.transform;
                clone.gameObject.SetActive(false);
            }

            return true;
        }
        else
        {
            Debug.LogWarningFormat("object is not contains");
            return false;
        }
    }

    /// <summary>
    /// Gets an instance of the specified prefab with the supplied transformation.
    /// </summary>
    public static T Spawn_NGUI<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Component
    {
        if (instance.objectLookup.ContainsKey(prefab))
        {
            T result = null;
            List<Component> availableStock = instance.objectLookup[prefab];

            if (availableStock.Count > 0)
            {
                // Takes entries from the front and discards any that are null or not of type T,
                // until one is usable or the list is empty, in which case a new instance is made
                // below.
                while (null == result && availableStock.Count > 0)
                {
                    result = availableStock[0] as T;
                    availableStock.RemoveAt(0);
                }

                if (null != result)
                {
                    if (null != parent)
                    {
                        result.transform.parent = parent;
                    }
                    else
                    {
                        result.transform.parent = instance.transform;
                    }

                    // A reused instance gets position and rotation as local values relative to its
                    // new parent, whereas a fresh instance from Object.Instantiate gets them in
                    // world space.
                    result.transform.localPosition = position;
                    result.transform.localRotation = rotation;

                    result.gameObject.SetActive(true);

                    // Dictionary.Add throws if this instance is already recorded as spawned.
                    instance.prefabLookup.Add(result, prefab);
                    return result;
                }
            }

            // Reached when no usable idle instance exists. The new clone is parented under the
            // pool object and tracked, so it can be recycled later.
            result = Object.Instantiate(prefab, position, rotation) as T;
            result.transform.parent = instance.transform;
            instance.prefabLookup.Add(result, prefab);
            return result;
        }
        else
        {
            // A prefab without a pool yields a plain, untracked instance, which Recycle_NGUI will
            // destroy.
            return Object.Instantiate(prefab, position, rotation) as T;
        }
    }

    /// <summary>
    /// Position with quaternion identity.
    /// </summary>
    public static T Spawn_NGUI<T>(T prefab, Vector3 position) where T : Component
    {
        return Spawn_NGUI<T>(prefab, position, Quaternion.identity, null);
    }

    /// <summary>
    /// Position and quaternion identity.
    /// </summary>
    public static T Spawn_NGUI<T>(T prefab) where T : Component
    {
        return Spawn_NGUI<T>(prefab, Vector3.zero, Quaternion.identity, null);
    }

    /// <summary>
    /// Returns an instance back to its pool.
    /// If the instance was not created by this pool then it will be destroyed.
    /// </summary>
    public static void Recycle_NGUI<T>(T obj) where T : Component
    {
        if (instance.prefabLookup.ContainsKey(obj))
        {
            // The instance is appended to the end of its prefab's idle list, while spawning takes
            // from the front, so idle instances are reused in the order they were returned.
            instance.objectLookup[instance.prefabLookup[obj]].Add(obj);
            instance.prefabLookup.Remove(obj);

            obj.transform.parent = instance.transform;
            obj.gameObject.SetActive(false);
        }
        else
        {
            Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// Returns the count of available instances in the pool, not including those currently spawned.
    /// </summary>
    public static int Count_NGUI<T>(T prefab) where T : Component
    {
        // count instances that are currently in the pool
        if (instance.objectLookup.ContainsKey(prefab))
        {
            // Only idle instances are counted. Spawned ones live in prefabLookup, and a prefab
            // with no pool returns 0.
            return instance.objectLookup[prefab].Count;
        }

        return 0;
    }

}
