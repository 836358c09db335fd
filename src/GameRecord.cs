using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Serializable so Unity can persist the record; each field is an ObscuredInt, so values are held
/// encrypted in memory and read or assigned like plain ints.
/// </summary>
[System.Serializable]
public class GameRecord
{
    public ObscuredInt
        versusGameBestRecord,//1v1戦績
        versusGameBestRound,//1v1最多到達ラウンド
        versusGameBestScore,//1v1最高スコア
        versusGameSavedRound,//1v1継続
        versusGameSavedScore,//1v1獲得スコア

        arcadeGameBestRecord,//アーケード戦績
        arcadeGameBestRound,//アーケード最多到達ラウンド
        arcadeGameBestScore,//アーケードここまでで獲得したスコア
        arcadeGameSavedRound,//アーケード最後にクリアしたラウンド
        arcadeGameSavedScore,//アーケード獲得したスコア

        lastBallGameBestSuccess,//残りの球をどれだけ残してクリアしたかの最大値

        lastBallGameBestScore,//アーケード球の持ち越しの最大値(何球残ってる=B103/B0)
    throwNum,//投球数
        goalNum,//得点数
        cleanGoalNum//パーフェクト数
        ;

    /// <summary>
    /// Empty constructor leaves every counter at zero.
    /// </summary>
    public GameRecord ()
    {
    }
		
}
