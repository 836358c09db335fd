using UnityEngine;

/// <summary>
/// 一つだけ表示するタブ
/// </summary>
public class DCTab : MonoBehaviour {

	public GameObject[] tabs;

	/// <summary>
	/// Shows tab i and hides the others.
	/// </summary>
	public void TabSelect(int i) {
		for (var n = 0; n < tabs.Length; n++) {
			tabs[n].SetActive(n == i);
		}
	}
}
