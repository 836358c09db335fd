using UnityEngine;

/// <summary>
/// タイトルのランク表示
/// </summary>
public class TitleRankControl : MonoBehaviour {

	/// <summary>
	/// サインイン中だけ見せるランク表示
	/// </summary>
	public GameObject rankDisplay;

	/// <summary>
	/// Refreshed when shown, as GPLoginUI refreshes it only while it shows.
	/// </summary>
	void OnEnable() {
		Refresh();
	}

	/// <summary>
	/// Shows the rank only while signed in.
	/// </summary>
	public void Refresh() {
		rankDisplay.SetActive(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED);
	}
}
