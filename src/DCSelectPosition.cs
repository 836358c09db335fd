/*
 * Lerps position from where the selection began to the target's current position as t rises.
 */
using UnityEngine;

/// <summary>
/// 候補の位置へ移動する
/// </summary>
public class DCSelectPosition : DCSelect {

	private Vector3 from;

	protected override void Begin() {
		from = transform.position;
	}

	protected override void Apply(Transform target, float t) {
		transform.position = Vector3.Lerp(from, target.position, t);
	}
}
