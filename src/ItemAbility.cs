/*
 * An ability type and magnitude, whose text comes from the localized "ability_" format for its
 * type.
 */
using System;

/// <summary>
/// アイテムの能力: 種類と大きさ
/// </summary>
[System.Serializable]
public class ItemAbility {
	public ItemAbilityType type;
	public float magnitude;

	public string GetAbilityString() {
		return String.Format(Localization.Get("ability_" + type), magnitude);
	}
}
