// Stand-in for the pool manager plug-in (not the plug-in): pools that reuse despawned copies.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>An unknown name throws.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>A component in the scene that registers under its name.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		[NonSerialized] readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();

		void Awake() { PoolManager.Pools[poolName] = this; }

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
		}

		/// <summary>Reuses a despawned copy of the prefab, or makes one; it comes back active.</summary>
		public Transform Spawn(Transform prefab)
		{
			List<Transform> copies;
			if (!instances.TryGetValue(prefab, out copies)) instances[prefab] = copies = new List<Transform>();
			copies.RemoveAll(t => t == null);
			Transform instance = copies.Find(t => !t.gameObject.activeSelf);
			if (instance == null)
			{
				instance = Instantiate(prefab);
				instance.parent = transform;
				copies.Add(instance);
			}
			instance.gameObject.SetActive(true);
			return instance;
		}

		/// <summary>Deactivates the copy for reuse; one this pool did not make throws.</summary>
		public void Despawn(Transform instance)
		{
			foreach (List<Transform> copies in instances.Values)
				if (copies.Contains(instance))
				{
					instance.gameObject.SetActive(false);
					return;
				}
			throw new ArgumentException(instance.name + " is not in pool " + poolName);
		}
	}
}
