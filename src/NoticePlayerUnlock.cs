/// <summary>
/// プレイヤー解放のお知らせ
/// </summary>
public class NoticePlayerUnlock : NoticeUnlock {

	/// <summary>
	/// Looks the model up by serial; an unknown serial throws.
	/// </summary>
	protected override string GetItemName(string serial) {
		return PlayerModelProperty.dict[serial].fullName;
	}
}
