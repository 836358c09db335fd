using UnityEngine;

/// <summary>
/// 広告で無料バックスがもらえるまでのタイマー
/// </summary>
public class ADFreeBucksTimer : MonoBehaviour {

	public static ADFreeBucksTimer Instance;

	/// <summary>
	/// 待ち時間(秒、実時間)
	/// </summary>
	public float duration = 300f;

	[HideInNormalInspector]
	public TimerState state;

	public DCAction OnTimerStart;
	public DCAction OnTimerComplete;

	private float leftTime;

	/// <summary>
	/// Starts counting down when it wakes.
	/// </summary>
	void Awake() {
		Instance = this;
		leftTime = duration;
		state = TimerState.Running;
		OnTimerStart.doAction();
	}

	void Update() {
		if (state == TimerState.Complete) return;
		leftTime -= Time.unscaledDeltaTime;
		if (leftTime > 0) return;
		state = TimerState.Complete;
		OnTimerComplete.doAction();
	}
}
