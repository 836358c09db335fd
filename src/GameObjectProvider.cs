using UnityEngine;

/// <summary>
/// シーンの名前付きオブジェクトとプレハブを名前で引き渡す
/// </summary>
public class GameObjectProvider : MonoBehaviour {

	public static GameObjectProvider Instance;

	/// <summary>
	/// 名前で引くシーン内のオブジェクト
	/// </summary>
	public GameObject[] objects;

	/// <summary>
	/// 名前で引くプレハブ
	/// </summary>
	public GameObject[] prefabs;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// The first entry named so; null when there is none.
	/// </summary>
	private static GameObject FindByName(GameObject[] list, string name) {
		foreach (var obj in list) {
			if (obj != null && obj.name == name) return obj;
		}
		return null;
	}

	public GameObject GetObject(string name) {
		return FindByName(objects, name);
	}

	public GameObject GetPrefabObject(string name) {
		return FindByName(prefabs, name);
	}

	/// <summary>
	/// Starts a DCObject through its Startup; any other object is just shown.
	/// </summary>
	public void StartupObject(string name) {
		var obj = GetObject(name);
		var dcObject = obj.GetComponent<DCObject>();
		if (dcObject != null) dcObject.Startup();
		else obj.SetActive(true);
	}

	public PlayMakerFSM GetFSM(string name) {
		return GetObject(name).GetComponent<PlayMakerFSM>();
	}

	/// <summary>
	/// A shown copy of the prefab, placed under parent, or under the object named anchorName when
	/// parent is null.
	/// </summary>
	public GameObject InstancePrefab(string prefabName, Transform parent, string anchorName) {
		var obj = Instantiate(GetPrefabObject(prefabName)) as GameObject;
		obj.transform.SetParent(parent != null ? parent : GetObject(anchorName).transform, false);
		obj.SetActive(true);
		return obj;
	}
}
