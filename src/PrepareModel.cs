using UnityEngine;

/// <summary>
/// ショップのプレビューモデル
/// </summary>
public class PrepareModel : MonoBehaviour {

	public static PrepareModel Instance;

	/// <summary>
	/// ボールのプレビュー配置場所
	/// </summary>
	public Transform ballAnchor;

	/// <summary>
	/// プレイヤーのプレビュー配置場所
	/// </summary>
	public Transform playerAnchor;

	private GameObject ballModel;
	private GameObject playerModel;

	void Awake() {
		Instance = this;
	}

	public void UpdateBallModel(GameObject prefab) {
		ballModel = ReplaceModel(ballModel, prefab, ballAnchor);
	}

	/// <summary>
	/// The new player model wears uniformMat.
	/// </summary>
	public void UpdatePlayerModel(GameObject prefab, Material uniformMat) {
		playerModel = ReplaceModel(playerModel, prefab, playerAnchor);
		playerModel.GetComponent<ChangeUniform>().ChangeUniformMat(uniformMat);
	}

	/// <summary>
	/// Destroys the previous model and shows a copy of prefab at the anchor.
	/// </summary>
	private static GameObject ReplaceModel(GameObject previous, GameObject prefab, Transform anchor) {
		if (previous != null) Destroy(previous);
		var obj = Instantiate(prefab) as GameObject;
		obj.transform.SetParent(anchor, false);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.SetActive(true);
		return obj;
	}
}
