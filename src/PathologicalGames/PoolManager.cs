using UnityEngine;

namespace PathologicalGames {
    /// <summary>
    /// This class stores and controls all SpawnPools. SpawnPools are assigned to 
    /// PoolManager.Pools[poolName] and PoolManager.Pools.Add(poolName, pool).
    /// </summary>
    public static class PoolManager
    {
        /// <summary>
        /// A collection of SpawnPools keyed by the spawnPool's name. Add SpawnPools using
        /// PoolManager.Pools.Add(name, spawnPool) or PoolManager.Pools[name] = spawnPool. 
        /// Using ".Add" will throw an error if the pool already exists.
        /// Use Pools[name] to access a SpawnPool. It is a dictionary and does not allow
        /// for duplicate names, but it does have all of the useful dictionary members 
        /// including Contains, Remove, ContainsValue, Clear, etc.  It is not a concurrent
        /// type, so it will throw errors if you try to access it when it is being modified.
        /// </summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
