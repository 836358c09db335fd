// Stand-in for the PoolManager plug-in (namespace PathologicalGames): pools that spawn copies of prefabs
// and keep despawned ones, deactivated, for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every pool that has woken, by its pool name.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		/// <summary>Prefabs that can be spawned by name.</summary>
		public List<Transform> prefabs = new List<Transform>();
		private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent = null)
		{
			return Spawn(prefab.transform, pos, rot, parent);
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent = null)
		{
			return Spawn(prefabs.Find(p => p.name == prefabName), pos, rot, parent);
		}

		/// <summary>Reuses a despawned copy of the prefab when there is one (re-enabling it), else makes a new one.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent = null)
		{
			foreach (var pair in prefabOf)
			{
				if (pair.Value != prefab || pair.Key.gameObject.activeSelf) continue;
				pair.Key.SetParent(parent ?? transform);
				pair.Key.position = pos;
				pair.Key.rotation = rot;
				pair.Key.gameObject.SetActive(true);
				return pair.Key;
			}
			var instance = (Transform)Instantiate(prefab, pos, rot);
			prefabOf[instance] = prefab;
			instance.SetParent(parent ?? transform);
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			instance.SetParent(transform);
		}

		public bool IsSpawned(Transform instance)
		{
			return prefabOf.ContainsKey(instance) && instance.gameObject.activeSelf;
		}
	}
}
