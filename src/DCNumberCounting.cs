/*
 * Keeps an int, and every assignment rewrites numberText with its decimal string.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 数値の表示
/// </summary>
public class DCNumberCounting : MonoBehaviour {

	public Text numberText;

	private int val;

	public int Val {
		get { return val; }
		set {
			val = value;
			numberText.text = value.ToString();
		}
	}
}
