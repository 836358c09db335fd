using UnityEngine;

/// <summary>
/// メインの進行の共有情報とゲーム時間の一時停止
/// </summary>
public class MainFsm : MonoBehaviour {

	public static MainFsm Instance;

	/// <summary>
	/// ゲームのメインカメラ(イベントカメラ中は切られる)
	/// </summary>
	public static Camera mainCam;

	/// <summary>
	/// 今動いているイベントカメラ
	/// </summary>
	public static GameObject eventCamControlObj;

	/// <summary>
	/// mainCam に登録するカメラ
	/// </summary>
	public Camera gameCamera;

	void Awake() {
		Instance = this;
		mainCam = gameCamera;
	}

	/// <summary>
	/// Stops game time; real time keeps running.
	/// </summary>
	public void PauseGame() {
		Time.timeScale = 0;
	}

	public void ResumeGame() {
		Time.timeScale = 1;
	}
}
