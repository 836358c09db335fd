/*
 * Creates one settings object on first use and reads tipEnable from PlayerPrefs when it was saved,
 * otherwise leaving 1. SaveSetting writes it back and flushes.
 */
using UnityEngine;

/// <summary>
/// 端末ごとの設定。最初に使われたときに PlayerPrefs から読み込む。
/// </summary>
public class SettingData {
	private static SettingData instance;

	public static SettingData Instance {
		get {
			if (instance == null) {
				instance = new SettingData();
				if (PlayerPrefs.HasKey("tipEnable")) instance.tipEnable = PlayerPrefs.GetInt("tipEnable");
			}
			return instance;
		}
	}

	//ヒントを表示するか(1 表示、0 非表示)
	public int tipEnable = 1;

	public void SaveSetting() {
		PlayerPrefs.SetInt("tipEnable", tipEnable);
		PlayerPrefs.Save();
	}
}
