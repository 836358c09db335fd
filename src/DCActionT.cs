/*
 * Like DCAction, but passes one argument of type T to subscribers.
 */
using System;

/// <summary>
/// 引数ひとつのイベント
/// </summary>
[System.Serializable]
public class DCAction<T> {
	public event Action<T> OnAction;

	public void doAction(T arg) {
		if (OnAction != null) OnAction(arg);
	}
}
