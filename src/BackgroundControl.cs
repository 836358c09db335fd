using UnityEngine;

/// <summary>
/// コートの表示切り替え
/// </summary>
public class BackgroundControl : MonoBehaviour {

	public static BackgroundControl Instance;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Shows the child named serial and hides the other courts.
	/// </summary>
	public void DisplayCourt(string serial) {
		foreach (Transform court in transform) {
			court.gameObject.SetActive(court.name == serial);
		}
	}
}
