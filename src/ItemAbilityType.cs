/// <summary>
/// アイテムの能力の種類。feverScoreBonus は加算、他は倍率。
/// </summary>
public enum ItemAbilityType {
	GetCoin,
	GetExp,
	feverScoreBonus,
	ExpandTargetArea
}
