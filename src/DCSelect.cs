using UnityEngine;

/// <summary>
/// 候補の一つへ、すぐに、または時間をかけて合わせる(位置と向きの共通部分)
/// </summary>
public abstract class DCSelect : MonoBehaviour {

	public Transform[] targets;

	/// <summary>
	/// アニメーションする時の時間
	/// </summary>
	public float duration = 0.5f;

	private Transform target;
	private float timer;

	/// <summary>
	/// Goes to the i-th target at once, or over duration when animated.
	/// </summary>
	public void Select(int i, bool animated) {
		target = targets[i];
		timer = 0;
		Begin();
		if (!animated) {
			Apply(target, 1);
			target = null;
		}
	}

	void Update() {
		if (target == null) return;
		timer += Time.deltaTime;
		var t = Mathf.Clamp01(timer / duration);
		Apply(target, t);
		if (t >= 1) target = null;
	}

	/// <summary>
	/// Remembers where the move starts.
	/// </summary>
	protected abstract void Begin();

	/// <summary>
	/// Sets the blend t (0 start, 1 target) between the start and the target.
	/// </summary>
	protected abstract void Apply(Transform target, float t);
}
