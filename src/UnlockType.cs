/// <summary>
/// アイテムのアンロック条件の種類。none は条件なし(アンロック不要)。
/// </summary>
public enum UnlockType {
	none,
	//レベルが値に達した
	level,
	//累計ゴール数が値に達した
	goalNum,
	//累計クリーンゴール数が値に達した
	cleanGoalNum,
	//累計投球数が値に達した
	throwNum
}
