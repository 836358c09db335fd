using System;
using UnityEngine;

/// <summary>
/// ソーシャル(サインイン)の管理
/// </summary>
public class SocialManager : MonoBehaviour {

	public static SocialManager Instance;

	/// <summary>
	/// 表示するプレイヤー名
	/// </summary>
	public string playerName;

	private Action<bool> signCallback;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Starts signing in; callback gets whether it succeeded once the connection result arrives.
	/// </summary>
	public void SignToSocialAction(Action<bool> callback) {
		signCallback = callback;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlayConnection.instance.connect();
	}

	private void OnConnectionResult(bool success) {
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		var callback = signCallback;
		signCallback = null;
		if (callback != null) callback(success);
	}
}
