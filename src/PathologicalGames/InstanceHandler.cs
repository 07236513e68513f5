using UnityEngine;

namespace PathologicalGames {
    /// <summary>
    /// This class handles instance creation and destruction and can be replaced or adapted
    /// for cases where building an object or destroying it requires steps beyond simple
    /// Instantiate and Destroy. You can delegate the creation and destruction of Pool instances
    /// by setting InstanceHandler.InstantiateDelegates/DestroyDelegates to a method that matches
    /// the signature shown below. To revert to default Unity instancing just pass null to 
    /// the InstanceHandler for the applicable method.
    /// Examples: (assuming the code exists in a MonoBehaviour)
    /// 
    /// void Awake() {
    ///     // setting InstanceHandler
    ///     InstanceHandler.InstantiateDelegates = PoolManagerCustomInstantiate;
    ///     InstanceHandler.DestroyDelegates = PoolManagerCustomDestroy;
    /// }
    /// 
    /// GameObject PoolManagerCustomInstantiate(GameObject prefab, Vector3 pos, Quaternion rot) {
    ///     GameObject instance = InstantiateTracked(prefab, pos, rot);
    ///     return instance; // send it back
    /// }
    /// 
    /// void PoolManagerCustomDestroy(GameObject instance) {
    ///     DestroyTracked(instance);
    /// }
    /// 
    /// Note: defining the delegates will override the default behavior of SpawnPool - don't forget 
    /// to handle the creation of your prefabs in the custom instantiate methods or else the pools 
    /// will be empty after loading.
    /// </summary>
    public static class InstanceHandler
    {
        /// <summary>
        /// Creates an instance of an object in the heirarchy. Optional.
        /// Assign with a method that matches the signature like this 
        /// InstanceHandler.InstantiateDelegates = <yourObj>.<yourInstantiateMethod> or null to skip.
        /// <b>Don't forget to handle your prefabs manually if assigning custom instantiate method!</b>
        /// </summary>
        /// <parameter>instanced gameObject</parameter>
        public delegate GameObject InstantiateDelegate(GameObject prefab, Vector3 pos, Quaternion rot);
        /// <summary>
        /// A static field shared by every pool. If several methods are combined with +=, all run
        /// and only the last one's return value is used.
        /// </summary>
        public static InstantiateDelegate InstantiateDelegates;

        /// <summary>
        /// A custom delegate fully replaces Object.Instantiate. It must return the new instance,
        /// because nothing else creates one.
        /// </summary>
        internal static GameObject InstantiatePrefab(GameObject prefab, Vector3 pos, Quaternion rot) {
            // For when you override the instancing of the SpawnPool
            if (null != InstantiateDelegates) {
                return InstantiateDelegates(prefab, pos, rot);
            }
            else {
				return (GameObject)Object.Instantiate(prefab, pos, rot);
            }
        }

        /// <summary>
        /// A method to handle the destruction of an instance when no pool is present
        /// or when using a Pool's Despawn() to destroy an instance in pool. Optional.
        /// Assign with a method that matches the signature like this 
        /// InstanceHandler.DestroyDelegates = <yourObj>.<yourDestroyMethod> or null to skip.
        /// </summary>
        /// <parameter>instance</parameter>
        public delegate void DestroyDelegate(GameObject instance);
        /// <summary>
        /// A static field shared by every pool. Setting it back to null restores Object.Destroy.
        /// </summary>
        public static DestroyDelegate DestroyDelegates;

        internal static void DestroyInstance(GameObject instance) {
            // For when you override the destroying of the SpawnPool
            if (null != DestroyDelegates) {
                // The delegate fully replaces destruction. If it does not remove the object, the
                // object stays in the scene.
                DestroyDelegates(instance);
            }
            else {
				// Object.Destroy takes effect at the end of the current frame, not immediately.
				Object.Destroy(instance);
            }
        }
	}
}
