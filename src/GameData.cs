/*
 * Holds one match's running numbers: scores, combos, balls, time, fatigue, fever state and coin
 * and experience gains. LeftTime clamps at zero. FeverGauge clamps to 0..1 and fires OnFeverStart
 * or OnFeverEnd when it reaches an end. The coin counters fire their change actions on every set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 試合中の数値。試合の種類と開始時の数値(目標スコア、時間、球数、oldExp)は試合を始める側が設定する。
/// </summary>
[System.Serializable]
public class GameData {
	public GameType currentGameType;
	public ObscuredInt currentRound;

	public int CurrentScore { get; set; }
	//相手の得点、またはクリアに必要な得点
	public int TargetScore { get; set; }
	public int ScoreMultiple { get; set; } = 1;
	public int RivalScoreMultiple { get; set; } = 1;
	public int Combo { get; set; }
	public int RivalCombo { get; set; }
	public int LeftBall { get; set; }

	private float leftTime;
	/// <summary>
	/// 残り時間。0 より下にはならない。
	/// </summary>
	public float LeftTime {
		get { return leftTime; }
		// A negative value, such as -0.3 after a frame overshoots, is stored as 0.
		set { leftTime = Mathf.Max(0, value); }
	}

	public ObscuredInt throwBall;
	public ObscuredInt goalBall;
	public ObscuredInt cleanGoalBall;

	//投げ始めの指の位置と時間
	public Vector3 throwStartPoint;
	public float ThrowStartTime { get; set; }
	public Vector2 releaseOffsetFromEndPoint;
	//指を離すまでの制限時間
	public ObscuredFloat throwDurarion = 3f;
	public ObscuredFloat difficulty = 1f;

	//2 は待機中のスーパーショット、1 は投げる途中、0 はなし
	public ObscuredInt superShotPhase;
	public int SuperShotPhase {
		get { return superShotPhase; }
		// Reads and writes the obscured field, so both views always hold the same value.
		set { superShotPhase = value; }
	}

	public float fullFatigue = 100;
	public float CurrentFatigue { get; set; } = 100;

	public ObscuredInt isFeverMode;
	public DCAction OnFeverStart = new DCAction();
	public DCAction OnFeverEnd = new DCAction();
	private float feverGauge;
	/// <summary>
	/// 0..1。1 になるとフィーバー開始、フィーバー中に 0 になると終了。
	/// </summary>
	public float FeverGauge {
		get { return feverGauge; }
		set {
			feverGauge = Mathf.Clamp01(value);
			// Start fires only while fever is off, so repeated sets at 1 fire it once. For
			// example, 0.8 + 0.5 clamps to 1 and starts fever.
			if (feverGauge >= 1 && isFeverMode == 0) {
				isFeverMode = 1;
				OnFeverStart.doAction();
			} else if (feverGauge <= 0 && isFeverMode > 0) {
				isFeverMode = 0;
				OnFeverEnd.doAction();
			}
		}
	}

	public ObscuredInt isRivalFever;
	public ObscuredFloat rivalFever;

	//倍率をかける前の獲得量
	public int coinRealGainNum;
	public int expRealGainNum;
	//レベルアップで 0 に戻る経験値
	public int expRealGainResetableNum;
	//試合開始時の経験値
	public ObscuredInt oldExp;
	public int ExpGainNum { get; set; }

	public DCAction<int> OnCoinGainNumChange = new DCAction<int>();
	private int coinGainNum;
	public int CoinGainNum {
		get { return coinGainNum; }
		set {
			coinGainNum = value;
			// Listeners get the new value on every set, even when it equals the old one.
			OnCoinGainNumChange.doAction(value);
		}
	}

	public DCAction<int> OnCoinConsumeNumChange = new DCAction<int>();
	private int coinConsumeNum;
	public int CoinConsumeNum {
		get { return coinConsumeNum; }
		set {
			coinConsumeNum = value;
			OnCoinConsumeNumChange.doAction(value);
		}
	}

	//最後に投げたボール
	public BallObject lastBall;
	public BallObject rivalLastBall;
}
