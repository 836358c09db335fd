// Stand-in for the Google Play Games sign-in plugin (GooglePlayConnection, GPConnectionState).
// It contacts no server: connect() goes to STATE_CONNECTING and the result arrives after
// connectDelay seconds of real time, on a later frame. The host sets whether the next connect
// succeeds (nextConnectSucceeds) and may set state directly.
using System;
using UnityEngine;

public enum GPConnectionState {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public class GooglePlayConnection {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static readonly GooglePlayConnection instance = new GooglePlayConnection();

	/// <summary>Host-set outcome of the next connect.</summary>
	public static bool nextConnectSucceeds = true;
	/// <summary>Seconds (real time) before the connection result arrives.</summary>
	public static float connectDelay = 0.5f;

	/// <summary>The connection result: true when connected.</summary>
	public static event Action<bool> ActionConnectionResultReceived;

	public void connect() {
		state = GPConnectionState.STATE_CONNECTING;
		new GameObject("GooglePlayConnection").AddComponent<ResultDelivery>();
	}

	public void disconnect() {
		state = GPConnectionState.STATE_DISCONNECTED;
	}

	/// <summary>Delivers the result once connectDelay has passed.</summary>
	private class ResultDelivery : MonoBehaviour {
		private float left = connectDelay;

		void Update() {
			left -= Time.unscaledDeltaTime;
			if (left > 0) return;
			UnityEngine.Object.Destroy(gameObject);
			var success = nextConnectSucceeds;
			state = success ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(success);
		}
	}
}
