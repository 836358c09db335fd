/*
 * Shows the player's profile bar: name, level, experience gauge, coin and bucks totals, and a
 * free-bucks indicator. OnEnable subscribes the displays to user-data change events and pushes the
 * current values; OnDisable removes the handlers, and both do so only when DataClass and
 * SocialManager exist. The free-bucks indicator follows an ad timer: on enable it is visible when
 * the timer's state is Complete, then it is shown on timer completion and hidden on timer start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Status : MonoBehaviour
{
    public Text levelText;
    public Image expGaugeImage;
    public Text playerNameText;

    public DCNumberCounting bucksText;
    public DCNumberCounting coinText;

    public GameObject freeBucksObj;

    private void OnEnable()
    {
        if (DataClass.Instance == null || SocialManager.Instance == null)
        {
            return;
        }

        // A null or empty social name falls back to the literal "PLAYER".
        playerNameText.text = String.IsNullOrEmpty(SocialManager.Instance.playerName) ? "PLAYER" : SocialManager.Instance.playerName;
        DataClass.Instance.userData.OnCoinNumChange.OnAction += UpdateCoin;
        DataClass.Instance.userData.OnBucksNumChange.OnAction += UpdateBucks;
        DataClass.Instance.userData.OnLevelNumChange.OnAction += UpdateLevel;
        DataClass.Instance.userData.OnExpNumChange.OnAction += UpdateExpGauge;

        UpdateCoin(DataClass.Instance.userData.CoinNum);
        UpdateBucks(DataClass.Instance.userData.BucksNum);
        UpdateExpGauge(DataClass.Instance.userData.ExpNum);
        UpdateLevel(DataClass.Instance.userData.LevelNum);

        // The timer hooks are optional; without a timer instance the indicator keeps its current
        // active state.
        if (ADFreeBucksTimer.Instance != null)
        {
            // Removed again in OnDisable, so each enable holds one subscription.
            ADFreeBucksTimer.Instance.OnTimerStart.OnAction += UpdateFreeBucksNext;
            ADFreeBucksTimer.Instance.OnTimerComplete.OnAction += UpdateFreeBucksNow;

            if (freeBucksObj != null)
            {
                freeBucksObj.SetActive(ADFreeBucksTimer.Instance.state == TimerState.Complete);
            }
        }
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || SocialManager.Instance == null)
        {
            return;
        }
        DataClass.Instance.userData.OnCoinNumChange.OnAction -= UpdateCoin;
        DataClass.Instance.userData.OnBucksNumChange.OnAction -= UpdateBucks;
        DataClass.Instance.userData.OnLevelNumChange.OnAction -= UpdateLevel;
        DataClass.Instance.userData.OnExpNumChange.OnAction -= UpdateExpGauge;
        if (ADFreeBucksTimer.Instance != null)
        {
            ADFreeBucksTimer.Instance.OnTimerStart.OnAction -= UpdateFreeBucksNext;
            ADFreeBucksTimer.Instance.OnTimerComplete.OnAction -= UpdateFreeBucksNow;
        }
    }

    void UpdateFreeBucksNow()
    {
        if (freeBucksObj != null)
        {
            freeBucksObj.SetActive(true);
        }
    }

    void UpdateFreeBucksNext()
    {
        if (freeBucksObj != null)
        {
            freeBucksObj.SetActive(false);
        }
    }

    void UpdateLevel(int num)
    {
        levelText.text = num.ToString();
    }

    void UpdateExpGauge(int num)
    {
        var level = DataClass.Instance.userData.LevelNum;
        var requireNum = DataClass.Instance.appData.GetRequireLevelupExp(level);

        // Fill is ExpNum over the experience required at the current level, for example 45 of 180
        // gives 0.25. The num argument is not used.
        expGaugeImage.fillAmount = DataClass.Instance.userData.ExpNum / (float)requireNum;
    }

    void UpdateCoin(int num)
    {
        // Shows the full saved total, unlike the in-game bar, which shows a per-game difference.
        coinText.Val = num;
    }

    void UpdateBucks(int num)
    {
        bucksText.Val = num;
    }
}
