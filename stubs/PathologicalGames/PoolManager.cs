// Stand-in for PoolManager (Path-o-logical Games): named pools that spawn copies of their prefabs
// and keep the despawned ones for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>The pools of the scene, by name.</summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>The live pool of that name.</summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                pools.TryGetValue(poolName, out pool);
                if (pool == null) throw new KeyNotFoundException("No pool named " + poolName);
                return pool;
            }
        }

        /// <summary>Makes a pool: a scene object of that name, gone with the scene.</summary>
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
            pools[poolName] = pool;
            return pool;
        }
    }

    /// <summary>
    /// Spawns copies of its prefabs by name; a despawned copy is deactivated and kept under the
    /// pool, and spawned again before a new copy is made.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        private readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        private readonly Dictionary<Transform, string> prefabNames = new Dictionary<Transform, string>();
        private readonly List<Transform> despawned = new List<Transform>();

        /// <summary>Adds a prefab, spawned by its name.</summary>
        public void AddPrefab(Transform prefab)
        {
            prefabs[prefab.name] = prefab;
        }

        /// <summary>Spawns under the pool.</summary>
        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, transform);
        }

        /// <summary>Spawns under parent, at the prefab's local position, rotation and scale, active.</summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform prefab = prefabs[prefabName];
            Transform instance = despawned.Find(t => t != null && prefabNames[t] == prefabName);
            if (instance != null)
            {
                despawned.Remove(instance);
            }
            else
            {
                // Made inactive so that its Awake and OnEnable run once it is in place.
                bool active = prefab.gameObject.activeSelf;
                prefab.gameObject.SetActive(false);
                instance = ((GameObject)Instantiate(prefab.gameObject)).transform;
                prefab.gameObject.SetActive(active);
                prefabNames[instance] = prefabName;
            }
            instance.parent = parent;
            instance.localPosition = prefab.localPosition;
            instance.localRotation = prefab.localRotation;
            instance.localScale = prefab.localScale;
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>Deactivates a spawned copy and keeps it under the pool for reuse.</summary>
        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            instance.parent = transform;
            if (prefabNames.ContainsKey(instance) && !despawned.Contains(instance)) despawned.Add(instance);
        }
    }
}
