/*
 * Returns the object to the effect pool, or just deactivates it, once delay seconds pass after
 * each enable.
 */
using UnityEngine;

/// <summary>
/// 一定時間後にエフェクトプールに戻るエフェクト
/// </summary>
public class DCSimpleDespawn : MonoBehaviour {

	/// <summary>
	/// 表示されてから戻るまでの時間
	/// </summary>
	public float delay = 1f;

	private float timer;

	void OnEnable() {
		timer = 0;
	}

	void Update() {
		timer += Time.deltaTime;
		if (timer >= delay) PoolManagerUtility.Despawn("effect", transform);
	}
}
