/*
 * Registers itself as Instance while enabled, and on disable clears it only if still registered.
 */
using UnityEngine;

/// <summary>
/// 対戦相手の管理(対戦中だけ登録される)
/// </summary>
public class VersusRivalControl : MonoBehaviour {

	public static VersusRivalControl Instance;

	/// <summary>
	/// 相手の配置場所
	/// </summary>
	public Transform rivalAnchor;

	void OnEnable() {
		Instance = this;
	}

	void OnDisable() {
		if (Instance == this) Instance = null;
	}
}
