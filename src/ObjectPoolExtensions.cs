/*
 * Extension methods that let a Component prefab or instance call the static ObjectPool operations
 * directly, as in prefab.Spawn(position). The shorter Spawn overloads pass Quaternion.identity,
 * and Vector3.zero when no position is given, to the three-argument form, which forwards to
 * ObjectPool. Count has no this parameter, so it is called as ObjectPoolExtensions.Count(prefab)
 * rather than on the prefab.
 */
using UnityEngine;

public static class ObjectPoolExtensions
{
    public static void CreatePool<T>(this T prefab) where T : Component
    {
        ObjectPool.CreatePool<T>(prefab);
    }

    public static void CreatePool<T>(this T prefab, int preLoadCount) where T : Component
    {
        ObjectPool.CreatePool<T>(prefab, preLoadCount);
    }

    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        return ObjectPool.Spawn<T>(prefab, position, rotation);
    }

    /// <summary>
    /// Position with quaternion identity
    /// </summary>
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
		return prefab.Spawn(position, Quaternion.identity);
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
		return prefab.Spawn(Vector3.zero, Quaternion.identity);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle<T>(obj);
    }

    public static int Count<T>(T prefab) where T : Component
    {
        return ObjectPool.Count<T>(prefab);
    }
}
