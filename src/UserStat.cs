/// <summary>
/// プレイヤーの能力レベル(コイン、経験値、フィーバー)
/// </summary>
[System.Serializable]
public class UserStat {
	public int coin;
	public int exp;
	public int fever;
}
