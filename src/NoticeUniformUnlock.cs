/// <summary>
/// ユニフォーム解放のお知らせ
/// </summary>
public class NoticeUniformUnlock : NoticeUnlock {

	/// <summary>
	/// Looks the uniform up by serial; an unknown serial throws.
	/// </summary>
	protected override string GetItemName(string serial) {
		return UniformProperty.dict[serial].fullName;
	}
}
