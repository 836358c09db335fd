/// <summary>
/// タイマーの状態
/// </summary>
public enum TimerState {
	Running,
	Complete
}
