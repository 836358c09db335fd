/*
 * Holds the player's saved state: equipped serials, unlocked and bought items, records, flags and
 * currencies, serialized whole by JsonUtility. Currency, level and experience setters fire change
 * actions, and experience raises the level. ConsumeCost spends coins or bucks, and
 * GetItemAbilityMagnitude combines the equipped items' abilities. TryUnlock records met conditions
 * and can show notices.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤーの保存データ。JsonUtility でまるごと保存する(public フィールドのみ)。
/// </summary>
[System.Serializable]
public class UserData {
	//装備中のアイテム
	public string ballSerial;
	public string uniformSerial;
	public string modelSerial;
	public string courtSerial;

	public List<string> unlockedList = new List<string>();
	public List<string> purchasedItem = new List<string>();
	public GameRecord gameRecord = new GameRecord();
	public UserStat userStat = new UserStat();

	//フラグ(キーと値を同じ順で持つ)
	public List<string> flagKeys = new List<string>();
	/// <summary>
	/// Kept in step with flagKeys index by index, since JsonUtility does not serialize
	/// dictionaries.
	/// </summary>
	public List<int> flagValues = new List<int>();

	public int coin;
	public int bucks;
	public int level = 1;
	public int exp;

	/// <summary>
	/// Excluded from the JSON, so overwriting from a save leaves these listeners in place.
	/// </summary>
	[System.NonSerialized]
	public DCAction<int> OnCoinNumChange = new DCAction<int>();
	[System.NonSerialized]
	public DCAction<int> OnBucksNumChange = new DCAction<int>();
	[System.NonSerialized]
	public DCAction<int> OnLevelNumChange = new DCAction<int>();
	[System.NonSerialized]
	public DCAction<int> OnExpNumChange = new DCAction<int>();

	public int CoinNum {
		get { return coin; }
		set {
			coin = value;
			OnCoinNumChange.doAction(value);
		}
	}

	public int BucksNum {
		get { return bucks; }
		set {
			bucks = value;
			OnBucksNumChange.doAction(value);
		}
	}

	public int LevelNum {
		get { return level; }
		set {
			level = value;
			OnLevelNumChange.doAction(value);
		}
	}

	/// <summary>
	/// レベル 100 未満で必要経験値に達するとレベルが一つ上がり、経験値は 0 から数え直す。
	/// </summary>
	public int ExpNum {
		get { return exp; }
		set {
			exp = value;
			// Rises one level per set. With a threshold of 100 at level 3, setting 250 gives level
			// 4 and exp 0.
			if (level < 100 && exp >= DataClass.Instance.appData.GetRequireLevelupExp(level)) {
				exp = 0;
				LevelNum++;
			}
			// Listeners get the stored value, which is 0 after a level up.
			OnExpNumChange.doAction(exp);
		}
	}

	public int GetFlag(string key) {
		var i = flagKeys.IndexOf(key);
		// A missing key reads as 0.
		return i < 0 ? 0 : flagValues[i];
	}

	public void SetFlag(string key, int value) {
		var i = flagKeys.IndexOf(key);
		if (i < 0) {
			flagKeys.Add(key);
			flagValues.Add(value);
		} else {
			flagValues[i] = value;
		}
	}

	/// <summary>
	/// 払えれば払って true。払えなければ何も変えずに false。無料はいつも true。
	/// </summary>
	public bool ConsumeCost(DCCost cost) {
		switch (cost.type) {
			case DCCostType.coin:
				if (CoinNum < cost.num) return false;
				CoinNum -= cost.num;
				// Coin spending is also added to the match's consumed total; bucks spending is
				// not.
				DataClass.Instance.gameData.CoinConsumeNum += cost.num;
				return true;
			case DCCostType.bucks:
				if (BucksNum < cost.num) return false;
				BucksNum -= cost.num;
				return true;
		}
		// Any type other than coin or bucks, free included, succeeds without spending.
		return true;
	}

	public bool IsUnlocked(string serial) {
		return unlockedList.Contains(serial);
	}

	public bool IsPurchasedItem(string serial) {
		return purchasedItem.Contains(serial);
	}

	/// <summary>
	/// 装備中のボール、ユニフォーム、コート、モデルの能力を合わせた値。
	/// feverScoreBonus は和(なければ 0)、他は積(なければ 1)。
	/// </summary>
	public float GetItemAbilityMagnitude(ItemAbilityType type) {
		// Each equipped serial must be in its catalogue, or the lookup throws.
		var abilities = new ItemAbility[] {
			BallProperty.dict[ballSerial].itemAbility,
			UniformProperty.dict[uniformSerial].itemAbility,
			CourtProperty.dict[courtSerial].itemAbility,
			PlayerModelProperty.dict[modelSerial].itemAbility
		};
		var isSum = type == ItemAbilityType.feverScoreBonus;
		// For example, GetCoin abilities 1.5 and 2 give 1 × 1.5 × 2 = 3. Fever bonuses 10 and 5
		// give 0 + 10 + 5 = 15.
		var result = isSum ? 0f : 1f;
		foreach (var ability in abilities) {
			if (ability.type != type) continue;
			result = isSum ? result + ability.magnitude : result * ability.magnitude;
		}
		return result;
	}

	/// <summary>
	/// 条件を満たしたアイテムをアンロック済みに加える。notice なら通知を出す。
	/// </summary>
	public void TryUnlock(bool notice) {
		// Items unlock whether or not notice is set; notice only decides whether a dialogue is
		// shown for each new one.
		foreach (var serial in UnlockMet(BallProperty.dict.Values)) {
			if (notice) ShowNotice("dlgUnlockBall").GetComponent<NoticeBallUnlock>().Init(serial, null, null);
		}
		foreach (var serial in UnlockMet(UniformProperty.dict.Values)) {
			if (notice) ShowNotice("dlgUnlockUniform").GetComponent<NoticeUniformUnlock>().Init(serial, null, null);
		}
		foreach (var serial in UnlockMet(CourtProperty.dict.Values)) {
			if (notice) ShowNotice("dlgUnlockBG").GetComponent<NoticeBGUnlock>().Init(serial, null, null);
		}
		foreach (var serial in UnlockMet(PlayerModelProperty.dict.Values)) {
			if (notice) ShowNotice("dlgUnlockPlayer").GetComponent<NoticePlayerUnlock>().Init(serial, null, null);
		}
	}

	private GameObject ShowNotice(string prefabName) {
		// Notices are placed under the scene object named UIAnchor.
		return GameObjectProvider.Instance.InstancePrefab(prefabName, null, "UIAnchor");
	}

	/// <summary>
	/// 条件を満たした未アンロックのアイテムを unlockedList に加え、そのシリアルを返す。
	/// </summary>
	private List<string> UnlockMet<T>(IEnumerable<T> items) where T : ItemProperty<T> {
		var serials = new List<string>();
		foreach (var item in items) {
			// Already unlocked items are skipped, so each serial is added and reported once.
			if (unlockedList.Contains(item.serial) || !IsCondMet(item.unlockCond)) continue;
			unlockedList.Add(item.serial);
			serials.Add(item.serial);
		}
		return serials;
	}

	private bool IsCondMet(UnlockCond cond) {
		switch (cond.unlockType) {
			case UnlockType.level: return level >= cond.value;
			case UnlockType.goalNum: return gameRecord.goalNum >= cond.value;
			case UnlockType.cleanGoalNum: return gameRecord.cleanGoalNum >= cond.value;
			case UnlockType.throwNum: return gameRecord.throwNum >= cond.value;
		}
		// Condition none, or any unlisted type, is never met here.
		return false;
	}
}
