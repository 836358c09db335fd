using UnityEngine;
using PathologicalGames;

/// <summary>
/// プールの補助
/// </summary>
public static class PoolManagerUtility {

	/// <summary>
	/// Returns t to the pool when that pool spawned it; anything else is only deactivated.
	/// </summary>
	public static void Despawn(string pool, Transform t) {
		if (PoolManager.Pools[pool].IsSpawned(t)) PoolManager.Pools[pool].Despawn(t);
		else t.gameObject.SetActive(false);
	}
}
