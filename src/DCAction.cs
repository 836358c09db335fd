/*
 * Wraps a parameterless event; doAction raises it and does nothing without subscribers.
 */
using System;

/// <summary>
/// 引数なしのイベント
/// </summary>
[System.Serializable]
public class DCAction {
	public event Action OnAction;

	public void doAction() {
		if (OnAction != null) OnAction();
	}
}
