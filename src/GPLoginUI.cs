/*
 * Shows the Google Play login state in tabs: 0 when connected, 1 when not, 2 while a sign-in
 * started here is pending. The button disconnects when connected and otherwise starts a sign-in
 * through SocialManager. Its callback updates the tabs and asks any TitleRankControl to refresh.
 */
using UnityEngine;

/// <summary>
/// mainのボタンでログインとログアウトを制御
/// 
/// </summary>
public class GPLoginUI : MonoBehaviour {

    /// <summary>
    /// タブを変える時のやつ
    /// </summary>
    public DCTab loginState;

	void OnEnable ()
    {
        Refresh();
    }

    /// <summary>
    /// Loginが成功してるかどうかを判定してログイン状態を変更
    /// </summary>
    void Refresh()
    {
        LogResult(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED);
    }

    /// <summary>
    /// ログインタブの制御
    /// 
    /// </summary>
    public void ButtonAct_Log()
    {
        // Presses are ignored while a connection attempt is running, so no second sign-in starts.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING) return;

        //ログインしているならログアウト
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.instance.disconnect();

            LogActResult(false);
        }
        else
        {
            //つなげる
            loginState.TabSelect(2);
            // Tab 2 stays selected until SocialManager calls LogActResult with the outcome.
            SocialManager.Instance.SignToSocialAction(LogActResult);
        }
    }

    /// <summary>
    /// 接続の結果を取得して、その結果に対しての処理
    /// </summary>
    /// <param name="loginFlag"></param>
    private void LogActResult(bool loginFlag)
    {
        LogResult(loginFlag);


        //Rankを持っているなら、RankをRefresh
        TitleRankControl trc = FindObjectOfType<TitleRankControl>();
        if (trc != null) trc.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// ログイン結果を受け取りログイン情報を更新
    /// </summary>
    /// <param name="loginFlag">接続に成功したかどうか</param>
    private void LogResult(bool loginFlag)
    {
        //ログイン
        if (loginFlag)
        {
            //つながった
            loginState.TabSelect(0);
        }
        else
        {
            //つながらなかった
            loginState.TabSelect(1);
        }
    }
}
