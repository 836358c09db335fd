/// <summary>
/// ボール解放のお知らせ
/// </summary>
public class NoticeBallUnlock : NoticeUnlock {

	/// <summary>
	/// Looks the ball up by serial; an unknown serial throws.
	/// </summary>
	protected override string GetItemName(string serial) {
		return BallProperty.dict[serial].fullName;
	}
}
