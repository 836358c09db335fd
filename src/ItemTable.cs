/*
 * On the first call, reads the Items text asset as JSON and registers each list with its
 * catalogue. Later calls return at once because isLoaded is set first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテムのデータファイル Resources/Items の中身。最初に使われたときに読み込み、各カタログに登録する。
/// </summary>
[System.Serializable]
public class ItemTable {
	public List<BallProperty> balls;
	public List<UniformProperty> uniforms;
	public List<CourtProperty> courts;
	public List<PlayerModelProperty> models;

	private static bool isLoaded;

	public static void Load() {
		if (isLoaded) return;
		isLoaded = true;
		var table = JsonUtility.FromJson<ItemTable>(Resources.Load<TextAsset>("Items").text);
		BallProperty.SetItems(table.balls);
		UniformProperty.SetItems(table.uniforms);
		CourtProperty.SetItems(table.courts);
		PlayerModelProperty.SetItems(table.models);
	}
}
