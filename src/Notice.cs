using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 確認ダイアログ
/// </summary>
public class Notice : MonoBehaviour {

	public Text titleText;
	public Image iconImage;
	public Text descriptionText;

	public GameObject okButton;
	public Text okLabel;
	public GameObject cancelButton;
	public Text cancelLabel;

	private Action<int> onSelect;

	/// <summary>
	/// Fills the dialogue; a null okText or cancelText hides that button. onSelect may be null.
	/// </summary>
	public void Init(string title, string image, string description, string okText, string cancelText, Action<int> onSelect) {
		titleText.text = title;
		iconImage.sprite = Resources.Load<Sprite>(image);
		descriptionText.text = description;
		okButton.SetActive(okText != null);
		okLabel.text = okText;
		cancelButton.SetActive(cancelText != null);
		cancelLabel.text = cancelText;
		this.onSelect = onSelect;
	}

	/// <summary>
	/// Reports the choice (0 = ok, 1 = cancel) and closes the dialogue.
	/// </summary>
	public void ButtonAct_Select(int choice) {
		if (onSelect != null) onSelect(choice);
		Destroy(gameObject);
	}
}
