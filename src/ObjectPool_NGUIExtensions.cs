/*
 * Extension methods that forward to the static ObjectPool_NGUI operations, so a prefab can call
 * prefab.Spawn_NGUI(position). Every Spawn_NGUI overload here passes a null parent, so a reused
 * instance is always re-parented under the pool object. The shorter overloads supply
 * Quaternion.identity and Vector3.zero. Count_NGUI has no this parameter and is called as
 * ObjectPool_NGUIExtensions.Count_NGUI(prefab).
 */
using UnityEngine;

public static class ObjectPool_NGUIExtensions
{
    public static void CreatePool_NGUI<T>(this T prefab) where T : Component
    {
        ObjectPool_NGUI.CreatePool_NGUI<T>(prefab);
    }

    public static void CreatePool_NGUI<T>(this T prefab, int preLoadCount) where T : Component
    {
        ObjectPool_NGUI.CreatePool_NGUI<T>(prefab, preLoadCount);
    }

    public static T Spawn_NGUI<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        return ObjectPool_NGUI.Spawn_NGUI<T>(prefab, position, rotation, null);
    }

    /// <summary>
    /// Position with quaternion identity
    /// </summary>
    public static T Spawn_NGUI<T>(this T prefab, Vector3 position) where T : Component
    {
        return prefab.Spawn_NGUI(position, Quaternion.identity);
    }

    public static T Spawn_NGUI<T>(this T prefab) where T : Component
    {
        return prefab.Spawn_NGUI(Vector3.zero, Quaternion.identity);
    }

    public static void Recycle_NGUI<T>(this T obj) where T : Component
    {
        ObjectPool_NGUI.Recycle_NGUI<T>(obj);
    }

    public static int Count_NGUI<T>(T prefab) where T : Component
    {
        return ObjectPool_NGUI.Count_NGUI<T>(prefab);
    }
}
