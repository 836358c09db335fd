/*
 * A player-model catalogue item; its prefab is the provider's prefab named after its serial.
 */
using UnityEngine;

/// <summary>
/// プレイヤーモデルのカタログ
/// </summary>
[System.Serializable]
public class PlayerModelProperty : ItemProperty<PlayerModelProperty> {
	//シリアルと同じ名前のプレハブ
	public GameObject prefab {
		get { return GameObjectProvider.Instance.GetPrefabObject(serial); }
	}
}
