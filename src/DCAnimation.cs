using System;
using UnityEngine;

/// <summary>
/// 対象オブジェクトに紐づく待ち時間のアニメーション
/// </summary>
public static class DCAnimation {

	/// <summary>
	/// Runs action once after seconds of real time (keeps running during a pause) or of game time.
	/// The wait ticks only while target is active; with cancelOnDisable it is dropped when target is
	/// deactivated, otherwise it resumes when target is shown again.
	/// </summary>
	public static void AddWaitAnim(GameObject target, float seconds, Action action, bool realTime, bool cancelOnDisable) {
		var runner = target.GetComponent<DCWaitAnim>();
		if (runner == null) runner = target.AddComponent<DCWaitAnim>();
		runner.Add(seconds, action, realTime, cancelOnDisable);
	}

	/// <summary>
	/// Drops target's pending waits.
	/// </summary>
	public static void Stop(GameObject target) {
		var runner = target.GetComponent<DCWaitAnim>();
		if (runner != null) runner.Clear();
	}
}
