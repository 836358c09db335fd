/*
 * Shows one-time gameplay tips when a match starts: first the tip for the current mode, then the
 * drag tip, each skipped once its seen flag in user data is set. While the tip object is active,
 * throwing is disabled and the game is paused; deactivating it reverses both, but only if OnEnable
 * got that far. Once all four seen flags are set, tips are turned off in settings, and the object
 * deactivates itself on later enables.
 */
using UnityEngine;

public class Tip : MonoBehaviour
{
    /// <summary>
    /// Set only after pausing, so OnDisable resumes the game only when OnEnable paused it.
    /// </summary>
    private bool isStarted;

    public GameObject dragTip;
    public GameObject versusTip;
    public GameObject arcadeTip;
    public GameObject lastBallTip;

    /// <summary>
    /// True once any tip panel has been shown during this enable; decides whether closing waits for
    /// an animation.
    /// </summary>
    private bool isShowTip;

    void OnEnable()
    {
        isShowTip = false;
        DCAnimation.Stop(gameObject);
        dragTip.SetActive(false);
        versusTip.SetActive(false);
        arcadeTip.SetActive(false);
        lastBallTip.SetActive(false);

        // With tips disabled, the object turns itself off before isStarted is set, so the
        // OnDisable this triggers leaves throwing and pause state alone.
        if (SettingData.Instance.tipEnable == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        DataClass.Instance.gameControl.throwingEnable = false;
        isStarted = true;
        MainFsm.Instance.PauseGame();

        ShowTip();
    }

    void OnDisable()
    {
        if (isStarted)
        {
            DataClass.Instance.gameControl.throwingEnable = true;
            MainFsm.Instance.ResumeGame();
            isStarted = false;
        }
    }

    void ShowTip()
    {
        var userData = DataClass.Instance.userData;
        // Only the three listed game types show a tip; for any other type the method returns with
        // the object still active.
        switch (DataClass.Instance.gameData.currentGameType)
        {
            case GameType.VersusGame:

                if (userData.GetFlag("verusTipSeen") > 0)
                {
                    ShowDragTip();
                }
                else
                {
                    ShowVersusTip();
                }
                break;

            case GameType.ArcadeGame:

                if (userData.GetFlag("arcadeTipSeen") > 0)
                {
                    ShowDragTip();
                }
                else
                {
                    ShowArcadeTip();
                }
                break;

            case GameType.LastBallGame:

                if (userData.GetFlag("lastBallTipSeen") > 0)
                {
                    ShowDragTip();
                }
                else
                {
                    ShowLastBallTip();
                }
                break;
        }

    }

    void ShowDragTip()
    {
        var userData = DataClass.Instance.userData;
        if (userData.GetFlag("dragTipSeen") > 0)
        {
            CloseTip();
        }
        else
        {
            isShowTip = true;
            dragTip.SetActive(true);
        }
    }

    void ShowVersusTip()
    {
        var userData = DataClass.Instance.userData;
        if (userData.GetFlag("verusTipSeen") > 0)
        {
            ShowDragTip();
        }
        else
        {
            isShowTip = true;
            versusTip.SetActive(true);
        }
    }

    void ShowArcadeTip()
    {
        var userData = DataClass.Instance.userData;
        if (userData.GetFlag("arcadeTipSeen") > 0)
        {
            ShowDragTip();
        }
        else
        {
            isShowTip = true;
            arcadeTip.SetActive(true);
        }    
    }

    void ShowLastBallTip()
    {
        var userData = DataClass.Instance.userData;
        if (userData.GetFlag("lastBallTipSeen") > 0)
        {
            ShowDragTip();
        }
        else
        {
            isShowTip = true;
            lastBallTip.SetActive(true);
        }    
    }

    void CloseTip()
    {
        var userData = DataClass.Instance.userData;
        // Each flag is set to 1 by a close button, so the sum reaches 4 only when all four tips
        // have been closed. For example, drag, versus and arcade seen but not last-ball gives 3,
        // and tips stay on.
        if (userData.GetFlag("dragTipSeen") + userData.GetFlag("verusTipSeen") + userData.GetFlag("arcadeTipSeen") + userData.GetFlag("lastBallTipSeen") == 4 )
        {
            SettingData.Instance.tipEnable = 0;
            SettingData.Instance.SaveSetting();
        }
        // When a panel was shown, the object deactivates after a 0.6 s wait animation; otherwise
        // it deactivates at once. Either way, the resulting OnDisable resumes the game.
        if (isShowTip)
        {
            DCAnimation.Stop(gameObject);
            DCAnimation.AddWaitAnim(gameObject, 0.6f, () =>
            {
                gameObject.SetActive(false);
            }, true, true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void ButtonAct_dragTipClose()
    {
        var userData = DataClass.Instance.userData;
        userData.SetFlag("dragTipSeen", 1);

        CloseTip();
    }

    /// <summary>
    /// Closing a mode tip moves on to the drag tip, which closes the whole tip straight away if it
    /// was already seen.
    /// </summary>
    public void ButtonAct_versusTipClose()
    {
        var userData = DataClass.Instance.userData;
        userData.SetFlag("verusTipSeen", 1);

        ShowDragTip();
    }

    public void ButtonAct_arcadeTipClose()
    {
        var userData = DataClass.Instance.userData;
        userData.SetFlag("arcadeTipSeen", 1);

        ShowDragTip();
    }

    public void ButtonAct_lastBallTipClose()
    {
        var userData = DataClass.Instance.userData;
        userData.SetFlag("lastBallTipSeen", 1);

        ShowDragTip();
    }
}
