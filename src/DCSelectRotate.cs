using UnityEngine;

/// <summary>
/// 候補の向きへ回転する
/// </summary>
public class DCSelectRotate : MonoBehaviour {

	public Transform[] targets;

	/// <summary>
	/// アニメーションする時の回転時間
	/// </summary>
	public float duration = 0.5f;

	private Quaternion from;
	private Transform target;
	private float timer;

	/// <summary>
	/// Turns to the i-th target's rotation at once, or over duration when animated.
	/// </summary>
	public void Select(int i, bool animated) {
		target = targets[i];
		from = transform.rotation;
		timer = 0;
		if (!animated) {
			transform.rotation = target.rotation;
			target = null;
		}
	}

	void Update() {
		if (target == null) return;
		timer += Time.deltaTime;
		var t = Mathf.Clamp01(timer / duration);
		transform.rotation = Quaternion.Slerp(from, target.rotation, t);
		if (t >= 1) target = null;
	}
}
