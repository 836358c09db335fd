/*
 * Holds the game's tuning: the drink price, curves that turn a round, a stat level or a goal count
 * into a multiplier, difficulty or throw time, and the exp each level needs.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体の調整値
/// </summary>
[System.Serializable]
public class AppData {
	//ソーダ一本の値段
	public DCCost drinkCost = new DCCost { type = DCCostType.coin, num = 10 };

	//ラウンドごとの一投あたりの疲労(5 倍して引く)
	public AnimationCurve fatigueDecPerRoundCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(10, 2));
	//能力レベルごとの倍率
	public AnimationCurve coinStatMultiplyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(10, 2));
	public AnimationCurve expStatMultiplyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(10, 2));
	/// <summary>
	/// Fever grows more slowly than coins and exp, reaching 1.5 at level 10.
	/// </summary>
	public AnimationCurve feverStatMultiplyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(10, 1.5f));
	//ラストボールのゴール数ごとの難しさと投げられる時間
	public AnimationCurve difficultyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(50, 2));
	public AnimationCurve throwDurarionCurve = new AnimationCurve(new Keyframe(0, 3), new Keyframe(50, 1.5f));

	/// <summary>
	/// そのレベルから次のレベルに上がるのに必要な経験値
	/// </summary>
	public int GetRequireLevelupExp(int level) {
		// Level 0 needs 10, level 1 needs 20, level 5 needs 60.
		return 10 + level * 10;
	}
}
