/*
 * Each read looks up the prefab whose name equals the serial, through GameObjectProvider.
 */
using UnityEngine;

/// <summary>
/// ボールのカタログ
/// </summary>
[System.Serializable]
public class BallProperty : ItemProperty<BallProperty> {
	//シリアルと同じ名前のプレハブ
	public GameObject prefab {
		get { return GameObjectProvider.Instance.GetPrefabObject(serial); }
	}
}
