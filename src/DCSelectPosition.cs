using UnityEngine;

/// <summary>
/// 候補の位置へ移動する
/// </summary>
public class DCSelectPosition : MonoBehaviour {

	public Transform[] targets;

	/// <summary>
	/// アニメーションする時の移動時間
	/// </summary>
	public float duration = 0.5f;

	private Vector3 from;
	private Transform target;
	private float timer;

	/// <summary>
	/// Moves to the i-th target at once, or over duration when animated.
	/// </summary>
	public void Select(int i, bool animated) {
		target = targets[i];
		from = transform.position;
		timer = 0;
		if (!animated) {
			transform.position = target.position;
			target = null;
		}
	}

	void Update() {
		if (target == null) return;
		timer += Time.deltaTime;
		var t = Mathf.Clamp01(timer / duration);
		transform.position = Vector3.Lerp(from, target.position, t);
		if (t >= 1) target = null;
	}
}
