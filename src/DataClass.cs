/*
 * Holds the shared game, user and app data and cameras behind a static Instance set in Awake.
 * Awake also loads the saved user data, or on first launch equips each catalogue's first free
 * item.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体のデータを持つ。起動時に保存されたプレイヤーデータを読み込む。
/// </summary>
public class DataClass : MonoBehaviour {
	public static DataClass Instance;

	public GameData gameData;
	public UserData userData;
	public AppData appData;

	//進行中の試合
	[HideInNormalInspector]
	public GameControl gameControl;

	public Camera uiCam;
	public Camera mainCam;

	private const string userDataKey = "userData";

	void Awake() {
		Instance = this;
		userData = new UserData();
		if (PlayerPrefs.HasKey(userDataKey)) {
			// Fields missing from the saved JSON keep the fresh UserData's defaults, since the
			// existing object is overwritten in place.
			JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(userDataKey), userData);
		} else {
			//初めては各カタログの最初の無料アイテムを装備する
			userData.ballSerial = BallProperty.GetFirstFree().serial;
			userData.uniformSerial = UniformProperty.GetFirstFree().serial;
			userData.courtSerial = CourtProperty.GetFirstFree().serial;
			userData.modelSerial = PlayerModelProperty.GetFirstFree().serial;
		}
	}

	public void SaveUserData() {
		PlayerPrefs.SetString(userDataKey, JsonUtility.ToJson(userData));
		PlayerPrefs.Save();
	}
}
