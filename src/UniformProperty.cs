using UnityEngine;

/// <summary>
/// ユニフォームのカタログ
/// </summary>
[System.Serializable]
public class UniformProperty : ItemProperty<UniformProperty> {
	/// <summary>
	/// そのモデル用のユニフォームのマテリアル(例 "uniform01_player01")
	/// </summary>
	public Material GetUniformMat(string modelSerial) {
		return Resources.Load<Material>(serial + "_" + modelSerial);
	}
}
