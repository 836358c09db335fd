/// <summary>
/// コート解放のお知らせ
/// </summary>
public class NoticeBGUnlock : NoticeUnlock {

	/// <summary>
	/// Looks the court up by serial; an unknown serial throws.
	/// </summary>
	protected override string GetItemName(string serial) {
		return CourtProperty.dict[serial].fullName;
	}
}
