/*
 * Slerps rotation from where the selection began to the target's current rotation as t rises.
 */
using UnityEngine;

/// <summary>
/// 候補の向きへ回転する
/// </summary>
public class DCSelectRotate : DCSelect {

	private Quaternion from;

	protected override void Begin() {
		from = transform.rotation;
	}

	protected override void Apply(Transform target, float t) {
		transform.rotation = Quaternion.Slerp(from, target.rotation, t);
	}
}
