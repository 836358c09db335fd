using UnityEngine;

/// <summary>
/// 指で引っ張って離すパワーゲージ
/// </summary>
public class FingerPowerGauge : MonoBehaviour {

	/// <summary>
	/// 指を置いた
	/// </summary>
	public DCAction OnFingerStart;

	/// <summary>
	/// 指を離した(終点からのずれ、画面比率)
	/// </summary>
	public DCAction<Vector2> OnFingerRelease;

	/// <summary>
	/// 操作の取り消し
	/// </summary>
	public DCAction OnControlCancel;

	/// <summary>
	/// ゲージの終点(画面比率)
	/// </summary>
	public Vector2 endPoint = new Vector2(0.5f, 0.8f);

	private bool isHolding;
	private Vector3 startPoint;
	private float startTime;

	/// <summary>
	/// A touch starts only while throwing is enabled; once started it is followed to its release
	/// or cancel. A hold past the throw duration cancels once and the release is then ignored; a
	/// release not above the start point cancels.
	/// </summary>
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			var gameControl = DataClass.Instance.gameControl;
			if (gameControl == null || !gameControl.throwingEnable) return;
			isHolding = true;
			startPoint = Input.mousePosition;
			startTime = Time.time;
			OnFingerStart.doAction();
			return;
		}
		if (!isHolding) return;

		if (Input.GetMouseButtonUp(0)) {
			isHolding = false;
			var pos = Input.mousePosition;
			if (pos.y <= startPoint.y) {
				OnControlCancel.doAction();
			} else {
				OnFingerRelease.doAction(new Vector2(pos.x / Screen.width, pos.y / Screen.height) - endPoint);
			}
		} else if (Time.time - startTime > DataClass.Instance.gameData.throwDurarion) {
			isHolding = false;
			OnControlCancel.doAction();
		}
	}
}
