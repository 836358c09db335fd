/// <summary>
/// 試合の種類
/// </summary>
public enum GameType {
	VersusGame,
	ArcadeGame,
	LastBallGame
}
