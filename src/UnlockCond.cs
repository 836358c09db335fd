/*
 * An unlock condition type and required value, formatted through the localized "unlock_" string
 * for its type.
 */
using System;

/// <summary>
/// アイテムのアンロック条件: 種類と必要な値
/// </summary>
[System.Serializable]
public class UnlockCond {
	public UnlockType unlockType;
	public int value;

	public string GetUnlockCondString() {
		return String.Format(Localization.Get("unlock_" + unlockType), value);
	}
}
