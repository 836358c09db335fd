using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DCAnimation が対象に付ける待ち時間の実行役
/// </summary>
public class DCWaitAnim : MonoBehaviour {

	private class Wait {
		public float left;
		public Action action;
		public bool realTime;
		public bool cancelOnDisable;
	}

	private List<Wait> waits = new List<Wait>();

	public void Add(float seconds, Action action, bool realTime, bool cancelOnDisable) {
		waits.Add(new Wait { left = seconds, action = action, realTime = realTime, cancelOnDisable = cancelOnDisable });
	}

	public void Clear() {
		waits.Clear();
	}

	void OnDisable() {
		waits.RemoveAll(w => w.cancelOnDisable);
	}

	/// <summary>
	/// An action may add or stop waits, so a snapshot is walked and waits dropped meanwhile are
	/// skipped.
	/// </summary>
	void Update() {
		foreach (var wait in waits.ToArray()) {
			if (!waits.Contains(wait)) continue;
			wait.left -= wait.realTime ? Time.unscaledDeltaTime : Time.deltaTime;
			if (wait.left > 0) continue;
			waits.Remove(wait);
			wait.action();
		}
	}
}
