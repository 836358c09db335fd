using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム解放のお知らせ(カタログごとに派生する)
/// </summary>
public abstract class NoticeUnlock : MonoBehaviour {

	public Text itemNameText;

	private Action onClose;

	/// <summary>
	/// Shows the unlocked item's name. onClose runs when the notice closes; other is not used by
	/// this notice.
	/// </summary>
	public void Init(string serial, Action onClose, Action other) {
		itemNameText.text = GetItemName(serial);
		this.onClose = onClose;
	}

	/// <summary>
	/// The item's fullName in this notice's catalogue.
	/// </summary>
	protected abstract string GetItemName(string serial);

	public void ButtonAct_Close() {
		if (onClose != null) onClose();
		Destroy(gameObject);
	}
}
