/*
 * Shows the in-game status bar: player level, experience gauge, a mode-and-round title, and the
 * coins gained minus those spent in the current game. OnEnable subscribes each display to change
 * events on user and game data, then pushes the current values once. OnDisable removes the same
 * handlers. Both methods skip all work when either DataClass or SocialManager is missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayStatus : MonoBehaviour {
    public Text levelText;
    public Image expGaugeImage;

    public Text gameNameText;

    public DCNumberCounting coinText;

    /// <summary>
    /// Game data cached in OnEnable, so each coin handler can read the other counter from it.
    /// </summary>
    private GameData gd;

    private void OnEnable()
    {
        if (DataClass.Instance == null || SocialManager.Instance == null)
        {
            return;
        }
        gd = DataClass.Instance.gameData;

        DataClass.Instance.userData.OnLevelNumChange.OnAction += UpdateLevel;
        DataClass.Instance.userData.OnExpNumChange.OnAction += UpdateExpGauge;

        DataClass.Instance.gameData.OnCoinGainNumChange.OnAction += UpdateCoin;
        DataClass.Instance.gameData.OnCoinConsumeNumChange.OnAction += UpdateConsumedCoin;

        UpdateExpGauge(DataClass.Instance.userData.ExpNum);
        UpdateLevel(DataClass.Instance.userData.LevelNum);
        UpdateCoin(DataClass.Instance.gameData.CoinGainNum);

        UpdateGameName();
    }

    private void OnLocalize()
    {
        UpdateGameName();
    }

    void UpdateGameName()
    {
        switch (DataClass.Instance.gameData.currentGameType)
        {
            case GameType.VersusGame:
                // Rounds are stored from 0 and shown from 1: currentRound 2 fills the format with
                // "3".
                gameNameText.text = String.Format(Localization.Get("versusStatus"), (DataClass.Instance.gameData.currentRound + 1).ToString());
                break;
            case GameType.ArcadeGame:
                gameNameText.text = String.Format(Localization.Get("arcadeStatus"), (DataClass.Instance.gameData.currentRound + 1).ToString());
                break;
            case GameType.LastBallGame:
                gameNameText.text = Localization.Get("lastBallStatus");
                break;
        }
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || SocialManager.Instance == null)
        {
            return;
        }
        DataClass.Instance.userData.OnLevelNumChange.OnAction -= UpdateLevel;
        DataClass.Instance.userData.OnExpNumChange.OnAction -= UpdateExpGauge;

        DataClass.Instance.gameData.OnCoinGainNumChange.OnAction -= UpdateCoin;
        DataClass.Instance.gameData.OnCoinConsumeNumChange.OnAction -= UpdateConsumedCoin;
    }

    void UpdateLevel(int num)
    {
        levelText.text = num.ToString();
    }

    void UpdateExpGauge(int num)
    {
        var level = DataClass.Instance.userData.LevelNum;
        var requireNum = DataClass.Instance.appData.GetRequireLevelupExp(level);
        // At level 100 and above the gauge is drawn full. Below that the fill is ExpNum over the
        // requirement for the current level, so ExpNum 30 with 120 required gives 0.25. The num
        // argument is not used; ExpNum is read again.
        if (level >= 100)
        {
            expGaugeImage.fillAmount = 1;
        }
        else
        {
            expGaugeImage.fillAmount = DataClass.Instance.userData.ExpNum / (float)requireNum;
        }
    }

    void UpdateCoin(int num)
    {
        // Net coins are gained minus consumed, so both handlers compute the same difference from
        // whichever counter changed: gained 50 and consumed 20 shows 30.
        coinText.Val = num - gd.CoinConsumeNum;
    }

    void UpdateConsumedCoin(int num)
    {
        coinText.Val = gd.CoinGainNum - num;
    }
}
