/*
 * Holds the shared shop-item fields plus, for each item type T, a static catalogue list and serial
 * dictionary that ItemTable fills through SetItems. Every static lookup loads the table first.
 */
using System.Collections.Generic;

/// <summary>
/// ショップのアイテムの共通部分と、種類ごとのカタログ(Resources/Items から ItemTable が読み込む)。
/// </summary>
[System.Serializable]
public class ItemProperty<T> where T : ItemProperty<T> {
	//アイテムの識別子。表示名の翻訳キー、プレハブ名にも使う
	public string serial;
	public ItemAbility itemAbility;
	//購入の値段
	public DCCost cost;
	//条件を満たさずにすぐアンロックする値段
	public DCCost unlockCost;
	public UnlockCond unlockCond;

	public string fullName {
		get { return Localization.Get(serial); }
	}

	private static List<T> list;
	private static Dictionary<string, T> i_dict;

	/// <summary>
	/// シリアルからアイテム
	/// </summary>
	public static Dictionary<string, T> dict {
		get {
			// Loading first ensures SetItems has filled the dictionary before it is returned.
			ItemTable.Load();
			return i_dict;
		}
	}

	/// <summary>
	/// ItemTable が読み込んだアイテムを登録する
	/// </summary>
	internal static void SetItems(List<T> items) {
		list = items;
		i_dict = new Dictionary<string, T>();
		// A duplicate serial keeps the later item in the dictionary, while the list keeps both.
		foreach (var item in items) i_dict[item.serial] = item;
	}

	/// <summary>
	/// index 番目のアイテム。範囲外(負も)は前後につながる。
	/// </summary>
	public static T GetItemAt(int index) {
		ItemTable.Load();
		var n = list.Count;
		// Wraps both ways. With 5 items, index 7 gives 2, and index -1 gives (-1 % 5 + 5) % 5 = 4.
		return list[(index % n + n) % n];
	}

	public static int GetIndexOf(string serial) {
		ItemTable.Load();
		// Returns -1 when no item has that serial.
		return list.FindIndex(item => item.serial == serial);
	}

	/// <summary>
	/// 無料でアンロック不要の最初のアイテム(新しいプレイヤーの装備)
	/// </summary>
	public static T GetFirstFree() {
		ItemTable.Load();
		return list.Find(item => item.cost.type == DCCostType.free && (item.unlockCost.type == DCCostType.free || item.unlockCond.unlockType == UnlockType.none));
	}
}
