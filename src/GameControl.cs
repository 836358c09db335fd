/*
 * Runs one basketball-style shooting match for the local player: it places the pooled player
 * model, drives its Animator and the ball and drink props, turns finger-gauge input into throws,
 * and scores goals into the shared game data. A PlayMaker FSM sequences the phases, calling these
 * public methods and getting events back such as TAP_SCREEN, THROW, NEXT, CANCEL and GAME_END.
 * OnEnable registers the component as DataClass.Instance.gameControl and subscribes to input,
 * level and fever events, and OnDisable undoes this. PlacePlayer must run before any method that
 * touches modelControl. Score, fever, combo, fatigue and reward state live in
 * DataClass.Instance.gameData and userData, not here.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// ゲーム進行を管理するパーツ
/// </summary>
public class GameControl : MonoBehaviour {


	/// <summary>
	/// State machine that both calls into this component and receives its events; several methods
	/// act only when its active state has a given name.
	/// </summary>
	public PlayMakerFSM fsm = null;
	//プレイヤーの配置場所
	public Transform playerAnchor = null;

	//プレイヤーのモデルのアニメーション管理
	[HideInNormalInspector]
	public PlayerModelControl modelControl = null;

	/// <summary>
	/// Time.time stamped in OnEnable; Update measures the Versus countdown from it.
	/// </summary>
	private ObscuredFloat gameStartTime;


	/// <summary>
	/// Cleared in OnEnable and set in GameStart; until then Update does nothing, so time, fever
	/// decay and the idle GAME_END check are paused.
	/// </summary>
	protected bool isStarted = false;

	//結果表示時に表示するカメラ
	private Transform i_resultCam;
	
	//投げられるか
	[HideInNormalInspector]
	public bool throwingEnable = false;

	/// <summary>
	/// Reset to zero by GameStart and raised on each finger release, so GetSuperShotPhase can never
	/// pick a super shot before the first throw of a match.
	/// </summary>
	[HideInNormalInspector]
	public int throwingCount = 0;

	/// <summary>
	/// Animator parameter IDs filled once in Awake, so the many SetTrigger and SetFloat calls avoid
	/// hashing strings each time.
	/// </summary>
	protected int drinkTriggerHash;
	protected int drinkFaceTriggerHash;
	protected int shootTriggerHash;
	protected int winTriggerHash;
	protected int loseTriggerHash;
	protected int winFaceTriggerHash;
	protected int loseFaceTriggerHash;
	protected int gameStartTriggerHash;
	protected int shootIndexHash;
	protected int enterRandomHash;

	void Awake() {
		drinkTriggerHash = Animator.StringToHash("drinkTrigger");
		drinkFaceTriggerHash = Animator.StringToHash("drinkFaceTrigger");
		shootTriggerHash = Animator.StringToHash("shootTrigger");
		winTriggerHash = Animator.StringToHash("winTrigger");
		loseTriggerHash = Animator.StringToHash("loseTrigger");
		winFaceTriggerHash = Animator.StringToHash("winFaceTrigger");
		loseFaceTriggerHash = Animator.StringToHash("loseFaceTrigger");
		gameStartTriggerHash = Animator.StringToHash("gameStartTrigger");
		shootIndexHash = Animator.StringToHash("shootIndex");
		enterRandomHash = Animator.StringToHash("enterRandom");
	}


	/// <summary>
	/// Returns 0 when the player's score beats the target, 1 when it is below, and 2 on a tie;
	/// StartResultAnim treats only 0 as a win, so a tie plays the losing result.
	/// </summary>
	public virtual int GameIsWin() {
		var data = DataClass.Instance.gameData;
		if (data.CurrentScore > data.TargetScore)return 0;
		if (data.CurrentScore < data.TargetScore)return 1;
		return 2;
	}

	public virtual void ShowPlayerEnter() {
		// Clears the shared event camera reference, which OnDisable would otherwise despawn.
		MainFsm.eventCamControlObj = null;
		DCAnimation.Stop(gameObject);
		playerAnchor.position = PositionData.Instance.playerEnterPos.position;
		playerAnchor.rotation = PositionData.Instance.playerEnterPos.rotation;
		
		// Random.Range(0,3) gives an integer 0, 1 or 2, so the entry blend value is 0, 0.5 or 1.0.
		modelControl.anim.SetFloat(enterRandomHash,0.5f * Random.Range(0,3));
		modelControl.anim.Play("gameEnter");
		modelControl.anim.SetTrigger(winFaceTriggerHash);

		// Needs modelControl, so PlacePlayer must have run first.
		RemoveBall();
		var cam = GameObjectProvider.Instance.GetObject("enterCam");
		cam.transform.position = modelControl.transform.position;
		cam.transform.rotation = modelControl.transform.rotation;
		cam.gameObject.SetActive(true);

		var ready = GameObjectProvider.Instance.GetObject("readyGo");
		// Parents the "readyGo" object under the enter camera's "cam" child and zeroes its local
		// pose so it sits at that camera's origin.
		ready.transform.SetParent(cam.transform.FindChild("cam"));
		ready.transform.localPosition = Vector3.zero;
		ready.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Fires the game-start trigger only when layer 0 is not already in "inGameIdle", so no stray
	/// trigger is left pending in the Animator.
	/// </summary>
	public void PlayerAnimInit() {
		if (!modelControl.anim.GetCurrentAnimatorStateInfo(0).IsName("inGameIdle")) {
			modelControl.anim.SetTrigger(gameStartTriggerHash);
		}
		
		var cam = GameObjectProvider.Instance.GetObject("enterCam");
		cam.gameObject.SetActive(false);

	}
	
	/// <summary>
	/// Unsubscribes ThrowBall before the model returns to the pool, so a reused model does not call
	/// into this component. Children the pool did not spawn are only deactivated.
	/// </summary>
	private void RemovePlayer() {
		if (modelControl != null) {
			modelControl.OnThrowBall.OnAction -= ThrowBall;
		}
		foreach (Transform t in playerAnchor) {
			if (PoolManager.Pools["playerModel"].IsSpawned(t)) {
				PoolManager.Pools["playerModel"].Despawn(t);
			} else {
				t.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Model and uniform come from the user's saved serials. After spawning, the order is: apply
	/// the uniform, hook the throw event, clear any ball or drink left on the model, then give it a
	/// fresh ball.
	/// </summary>
	public void PlacePlayer() {
		RemovePlayer();
		
		var model = PlayerModelProperty.dict[DataClass.Instance.userData.modelSerial];
		var uniform = UniformProperty.dict[DataClass.Instance.userData.uniformSerial];
		var t = PoolManager.Pools["playerModel"].Spawn(model.prefab,playerAnchor.position,playerAnchor.rotation,playerAnchor);
		
		t.GetComponent<ChangeUniform>().ChangeUniformMat(uniform.GetUniformMat(model.serial));
		
		modelControl = t.GetComponent<PlayerModelControl>();
		modelControl.OnThrowBall.OnAction += ThrowBall;
		RemoveBall();
		DetachDrink();
		AttachBall();
	}

	/// <summary>
	/// Moves the player on throws 0, 6, 12 and so on, so the spot changes every six throws.
	/// </summary>
	public void PlayerPosInit() {
		if (DataClass.Instance.gameData.throwBall%6 == 0) {
			PositionMove();
		}
	}

	/// <summary>
	/// In a Versus match it re-rolls up to 100 times to find a spot more than 20 units from the
	/// rival's anchor; if every try fails, the last roll is used anyway.
	/// </summary>
	public virtual void PositionMove() {
		var i = 0;
		var pos = PositionData.Instance.GetRandomPlayerPos();
		if (VersusRivalControl.Instance != null) {
			while (i < 100) {
				if (Vector3.Distance(VersusRivalControl.Instance.rivalAnchor.position, pos) > 20) break;
				i++;
				pos = PositionData.Instance.GetRandomPlayerPos();
			}
		}

		playerAnchor.position = pos;
		playerAnchor.LookAt(PositionData.Instance.goalPoint, new Vector3(0, 10000, 0));
		// LookAt may tilt the anchor, so only the yaw is kept and the player stays upright while
		// facing the goal.
		playerAnchor.localEulerAngles = new Vector3(0, playerAnchor.localEulerAngles.y, 0);
		CameraControl.Instance.MoveTo(playerAnchor,new Vector3(4, 16, -20));
	}

	/// <summary>
	/// Swaps the held ball for a drink prop; the drink camera effect is skipped in Versus matches.
	/// </summary>
	public void DrinkSoda() {
		DCAnimation.Stop(gameObject);
		modelControl.anim.SetTrigger(drinkTriggerHash);
		modelControl.anim.SetTrigger(drinkFaceTriggerHash);
		if (DataClass.Instance.gameData.currentGameType != GameType.VersusGame) {
			PoolManager.Pools["effect"].Spawn(GameObjectProvider.Instance.GetPrefabObject("drinkCam"),
				modelControl.transform.position, modelControl.transform.rotation);
		}
		GameObjectProvider.Instance.StartupObject("energyUpMessage");
		
		DetachBall();
		AttachDrink();
	}

	/// <summary>
	/// Refills fatigue to its full value and charges the user the app's drink cost.
	/// </summary>
	public void RecoverFatigue() {
		DataClass.Instance.gameData.CurrentFatigue = DataClass.Instance.gameData.fullFatigue;
		DataClass.Instance.userData.ConsumeCost(DataClass.Instance.appData.drinkCost);
	}


	public void DrinkEnd() {
		DetachDrink();
		AttachBall();
	}

	/// <summary>
	/// Random.Range(0,3) returns 0, 1 or 2, so after the first throw a super shot has a 1-in-3
	/// chance.
	/// </summary>
	public virtual bool GetSuperShotPhase() {
		return throwingCount > 0 && Random.Range(0, 3) < 1;
	}

	public void SuperShotTest() {
		// Phase 2 marks a super shot that has been chosen but not yet thrown; ThrowingStart lowers
		// it to 1 and ThrowBall clears it to 0 after using it.
		DataClass.Instance.gameData.SuperShotPhase = GetSuperShotPhase() ? 2 : 0;
	}

	public void ThrowingEnable() {
		throwingEnable = true;
	}

	public void ThrowingDisable() {
		throwingEnable = false;
	}

	/// <summary>
	/// Handler for the finger gauge's start event; it ignores touches unless the FSM is waiting for
	/// a throw, and records the touch point and time before advancing.
	/// </summary>
	public void ThrowingWait() {
		if (fsm.ActiveStateName != "throwingWait") return;
		DataClass.Instance.gameData.throwStartPoint = Input.mousePosition;
		DataClass.Instance.gameData.ThrowStartTime = Time.time;
		fsm.SendEvent("TAP_SCREEN");
	}

	/// <summary>
	/// Handler for finger release. The release offset is stored only in the "throwingStart" state,
	/// but the count and the THROW event happen in any state.
	/// </summary>
	public void ThrowingStart(Vector2 offset) {
		if (DataClass.Instance.gameData.SuperShotPhase > 0) DataClass.Instance.gameData.SuperShotPhase = 1;
		if (fsm.ActiveStateName == "throwingStart") {
			DataClass.Instance.gameData.releaseOffsetFromEndPoint = offset;
		}
		throwingCount++;
		fsm.SendEvent("THROW");
	}

	public virtual void Throw() {
		DataClass.Instance.gameData.ThrowStartTime = 0;
		AttachBall();
		DetachDrink();
		// A super shot picks shoot animation index 0.5 or 1.0 at random, and a normal shot uses 0.
		if (DataClass.Instance.gameData.SuperShotPhase != 0) modelControl.anim.SetFloat(shootIndexHash, (Random.Range(1, 3)) * 0.5f);
		else modelControl.anim.SetFloat(shootIndexHash, 0);
		modelControl.anim.SetTrigger(shootTriggerHash);
	}

	/// <summary>
	/// Does nothing if an active ball already sits on the hand anchor, so repeated calls never
	/// stack balls.
	/// </summary>
	private void AttachBall() {
		if (GetBall() != null) return;
		var obj = PoolManager.Pools["ball"].Spawn(BallProperty.dict[DataClass.Instance.userData.ballSerial].prefab,
			modelControl.ballAnchor.position, Quaternion.identity, modelControl.ballAnchor);
		obj.localEulerAngles = new Vector3(0,0,90);
	}

	/// <summary>
	/// Despawns every child of the ball anchor, active or not, unlike DetachBall, which removes
	/// only the first active ball.
	/// </summary>
	private void RemoveBall() {
		foreach (Transform t in modelControl.ballAnchor) {
			PoolManagerUtility.Despawn("ball", t);
		}
	}

	/// <summary>
	/// Returns the first active child of the hand anchor that has a BallObject, or null if there is
	/// none.
	/// </summary>
	private BallObject GetBall() {
		foreach (Transform t in modelControl.ballAnchor) {
			if (!t.gameObject.activeSelf) continue;
			if (t.GetComponent<BallObject>() != null) return t.GetComponent<BallObject>();
		}
		return null;
	}

	protected void DetachBall() {
		foreach (Transform t in modelControl.ballAnchor) {
			if (!t.gameObject.activeSelf) continue;
			if (t.GetComponent<BallObject>() != null) {
				PoolManager.Pools["ball"].Despawn(t);
				return;
			}
		}
	}

	/// <summary>
	/// Scale is set back to one after spawning so the prop has normal size under the anchor.
	/// </summary>
	private void AttachDrink() {
		var obj = PoolManager.Pools["effect"].Spawn(GameObjectProvider.Instance.GetPrefabObject("obj-drink"),
			modelControl.drinkAnchor.position, modelControl.drinkAnchor.rotation, modelControl.drinkAnchor);
		obj.localScale = Vector3.one;
	}

	/// <summary>
	/// Removes only the first active child whose name contains "drink".
	/// </summary>
	private void DetachDrink() {
		foreach (Transform t in modelControl.drinkAnchor) {
			if (!t.gameObject.activeSelf) continue;
			if (t.name.IndexOf("drink") >= 0) {
				PoolManager.Pools["effect"].Despawn(t);
				return;
			}
		}
	}


	public virtual void FatigueDecrease () {
		// Fatigue cost per throw is the app curve read at the current round, times 5.
		DataClass.Instance.gameData.CurrentFatigue -= DataClass.Instance.appData.fatigueDecPerRoundCurve.Evaluate(DataClass.Instance.gameData.currentRound)*5;
	}

	/// <summary>
	/// Called from the model's throw animation event hooked in PlacePlayer. AttachBall runs first
	/// so GetBall has a ball to launch at the goal, with the control vector, fever flag and super
	/// shot flag.
	/// </summary>
	public virtual void ThrowBall() {
		DCUtility.soundPop("throw",modelControl.transform.position, false);
		AttachBall();
		GetBall().Init(PositionData.Instance.GetGoalInPos(), GetBallControlVector(), DataClass.Instance.gameData.isFeverMode > 0,DataClass.Instance.gameData.superShotPhase>0,false);
		if (DataClass.Instance.gameData.SuperShotPhase > 0) {
			DataClass.Instance.gameData.SuperShotPhase = 0;
			DCUtility.soundPop("powerThrow",modelControl.transform.position, false);
		} else {
			DCUtility.soundPop("throw",modelControl.transform.position, false);
		}
		DataClass.Instance.gameData.throwBall++;
		DataClass.Instance.userData.gameRecord.throwNum++;
		FatigueDecrease();
		fsm.SendEvent("NEXT");
		DCAnimation.Stop(gameObject);
		// After the throw, a wait of 1 is queued before AttachBall runs again, giving the player
		// the next ball.
		DCAnimation.AddWaitAnim(gameObject, 1, AttachBall, false, true);
	}


	public void ThrowAnim() {
		fsm.SendEvent("NEXT");
	}

	private void ThrowCancel() {
		fsm.SendEvent("CANCEL");
	}

	public void GameStart() {
		// Resetting the count here keeps the first throw of each match from being a super shot.
		throwingCount = 0;
		GPAnalyticsManager.Instance.SendView (DataClass.Instance.gameData.currentGameType.ToString());
		isStarted = true;
	}

	public float GetDistanceToRing() {
		return Vector3.Distance(PositionData.Instance.GetGoalInPos(), modelControl.transform.position);
	}

	/// <summary>
	/// Also stops every coroutine on this component, so none from an earlier run carries on.
	/// </summary>
	void OnEnable() {
		isStarted = false;
		gameStartTime = Time.time;
		StopAllCoroutines();
		DataClass.Instance.gameControl = this;
		GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnFingerStart.OnAction +=
			ThrowingWait;
		GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnFingerRelease.OnAction +=
			ThrowingStart;
		GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnControlCancel.OnAction += ThrowCancel;
		
		DataClass.Instance.userData.OnLevelNumChange.OnAction += UpdateLevelChange;
		
		DataClass.Instance.gameData.OnFeverStart.OnAction += FeverStart;
		DataClass.Instance.gameData.OnFeverEnd.OnAction += FeverEnd;
	}

	/// <summary>
	/// Zeroing oldExp and the resettable gain makes the next UpdateReward count experience from
	/// zero for the new level.
	/// </summary>
	private void UpdateLevelChange (int num) {
		GameObjectProvider.Instance.StartupObject("levelUp");
		DataClass.Instance.gameData.oldExp = 0;
		DataClass.Instance.gameData.expRealGainResetableNum = 0;
	}

	/// <summary>
	/// Ends the match once time has run out; otherwise the FSM goes on to the next throw.
	/// </summary>
	public virtual void TestGameResult() {
		if (DataClass.Instance.gameData.LeftTime <= 0) {
			fsm.SendEvent("GAME_END");
		} else {
			fsm.SendEvent("GAME_CONTINUE");
		}
	}

	void OnDisable() {
		// Gauge unsubscription and player removal are wrapped so a failure there does not stop the
		// rest of the teardown.
		try {
			GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnFingerStart.OnAction -=
				ThrowingWait;
			GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnFingerRelease.OnAction -=
				ThrowingStart;
			GameObjectProvider.Instance.GetObject("fingerPowerGauge").GetComponent<FingerPowerGauge>().OnControlCancel.OnAction -= ThrowCancel;
		} catch {
		}
		DataClass.Instance.userData.OnLevelNumChange.OnAction -= UpdateLevelChange;
		DataClass.Instance.gameData.OnFeverStart.OnAction -= FeverStart;
		DataClass.Instance.gameData.OnFeverEnd.OnAction -= FeverEnd;
		try {
			RemovePlayer();
		} catch {
		}
		if (MainFsm.eventCamControlObj != null) PoolManagerUtility.Despawn("effect", MainFsm.eventCamControlObj.transform);
	}

	/// <summary>
	/// Displayed coins are the raw total times the coin stat curve and the coin item magnitude,
	/// floored: 10 raw coins with a curve value of 1.5 and magnitude 1 show as 15. Experience stops
	/// growing at level 100.
	/// </summary>
	private void UpdateReward(int coin, int exp) {
		var g = DataClass.Instance.gameData;
		g.coinRealGainNum += coin;
		g.CoinGainNum = Mathf.FloorToInt(g.coinRealGainNum*DataClass.Instance.appData.coinStatMultiplyCurve.Evaluate(DataClass.Instance.userData.userStat.coin)*DataClass.Instance.userData.GetItemAbilityMagnitude(ItemAbilityType.GetCoin));
		
		if(DataClass.Instance.userData.LevelNum>=100)return;
		g.expRealGainNum += exp;
		g.expRealGainResetableNum += exp;
		// Uses the resettable total, which UpdateLevelChange zeroes together with oldExp, so ExpNum
		// counts only gain since the last level up.
		DataClass.Instance.gameData.ExpGainNum = Mathf.FloorToInt(DataClass.Instance.gameData.expRealGainResetableNum*DataClass.Instance.appData.expStatMultiplyCurve.Evaluate(DataClass.Instance.userData.userStat.exp)*DataClass.Instance.userData.GetItemAbilityMagnitude(ItemAbilityType.GetExp));

		DataClass.Instance.userData.ExpNum = DataClass.Instance.gameData.oldExp + DataClass.Instance.gameData.ExpGainNum;
	}

	/// <summary>
	/// Rival goals add RivalScoreMultiple, doubled for fever and again for a super shot (multiple 1
	/// with both gives 4), and fill rival fever by 0.075, so from zero the fourteenth goal passes 1
	/// and starts rival fever.
	/// </summary>
	public virtual void GoalEvent(BallObject ball) {
		if (ball.isRivalBall) {
			DataClass.Instance.gameData.TargetScore += 1 * DataClass.Instance.gameData.RivalScoreMultiple*(ball.isFever?2:1)*(ball.isSuperShot?2:1);
			DataClass.Instance.gameData.RivalCombo++;
			DataClass.Instance.gameData.rivalFever += 0.075f;
			if (DataClass.Instance.gameData.isRivalFever == 0 && DataClass.Instance.gameData.rivalFever > 1)
				DataClass.Instance.gameData.isRivalFever = 1;
		} else {
			UpdateReward(5,2);
			DataClass.Instance.gameData.goalBall++;
			DataClass.Instance.userData.gameRecord.goalNum++;
			// Player score follows the same doubling rule; during fever the item bonus, cut to a
			// whole number, is added on top after the multiplication.
			DataClass.Instance.gameData.CurrentScore += (1 * DataClass.Instance.gameData.ScoreMultiple*(ball.isFever?2:1)*(ball.isSuperShot?2:1)+(ball.isFever?(int)DataClass.Instance.userData.GetItemAbilityMagnitude(ItemAbilityType.feverScoreBonus):0));
			DataClass.Instance.gameData.FeverGauge += 0.075f*DataClass.Instance.appData.feverStatMultiplyCurve.Evaluate(DataClass.Instance.userData.userStat.fever);
			DataClass.Instance.gameData.Combo++;
			// Combo sounds play only on the exact counts 3, 10, 20 and 30.
			if (DataClass.Instance.gameData.Combo == 3) DCUtility.soundPopAtOrigin("combo01",false);
			else if (DataClass.Instance.gameData.Combo == 10) DCUtility.soundPopAtOrigin("combo02",false);
			else if (DataClass.Instance.gameData.Combo == 20) DCUtility.soundPopAtOrigin("combo03",false);
			else if (DataClass.Instance.gameData.Combo == 30) DCUtility.soundPopAtOrigin("combo04",false);
			DataClass.Instance.userData.TryUnlock(true);
		}
	}

	/// <summary>
	/// Same flow as GoalEvent but worth twice the base points and 0.12 fever, so from zero nine
	/// rival clean goals start rival fever; player clean goals also raise the clean-goal counters.
	/// </summary>
	public virtual void CleanGoalEvent(BallObject ball) {
		if (ball.isRivalBall) {
			DataClass.Instance.gameData.TargetScore += 2 * DataClass.Instance.gameData.RivalScoreMultiple * (ball.isFever ? 2 : 1) * (ball.isSuperShot ? 2 : 1);
			DataClass.Instance.gameData.RivalCombo++;
			DataClass.Instance.gameData.rivalFever += 0.12f;
			if (DataClass.Instance.gameData.isRivalFever == 0 && DataClass.Instance.gameData.rivalFever > 1)
				DataClass.Instance.gameData.isRivalFever = 1;
		} else {
			UpdateReward(5,2);
			DataClass.Instance.gameData.goalBall++;
			DataClass.Instance.gameData.cleanGoalBall++;
			DataClass.Instance.userData.gameRecord.goalNum++;
			DataClass.Instance.userData.gameRecord.cleanGoalNum++;
			DataClass.Instance.gameData.CurrentScore += (2 * DataClass.Instance.gameData.ScoreMultiple*(ball.isFever?2:1)*(ball.isSuperShot?2:1)+(ball.isFever?(int)DataClass.Instance.userData.GetItemAbilityMagnitude(ItemAbilityType.feverScoreBonus):0));
			DataClass.Instance.gameData.FeverGauge += 0.12f*DataClass.Instance.appData.feverStatMultiplyCurve.Evaluate(DataClass.Instance.userData.userStat.fever);
			DataClass.Instance.gameData.Combo++;
			if (DataClass.Instance.gameData.Combo == 3) DCUtility.soundPopAtOrigin("combo01",false);
			else if (DataClass.Instance.gameData.Combo == 10) DCUtility.soundPopAtOrigin("combo02",false);
			else if (DataClass.Instance.gameData.Combo == 20) DCUtility.soundPopAtOrigin("combo03",false);
			else if (DataClass.Instance.gameData.Combo == 30) DCUtility.soundPopAtOrigin("combo04",false);
			DataClass.Instance.userData.TryUnlock(true);
		}
	}

	/// <summary>
	/// A miss resets that side's combo; a player miss also takes 0.1 off the fever gauge.
	/// </summary>
	public virtual void NoGoalEvent(BallObject ball) {
		if (ball.isRivalBall) {
			DataClass.Instance.gameData.RivalCombo = 0;
		} else {
			DataClass.Instance.gameData.FeverGauge -= 0.1f;
			DataClass.Instance.gameData.Combo =	0;
			
		}
	}

	void Update() {
		if (!isStarted) return;
		
		if (DataClass.Instance.gameData.currentGameType == GameType.VersusGame) {
			// Versus rounds last 45 seconds counted from OnEnable, not from GameStart. LeftTime
			// stops at zero, so the idle check below ends the match once time is up.
			DataClass.Instance.gameData.LeftTime = (45-Time.time+gameStartTime);
		}
		// The fever gauge drains 0.01 per second, or 0.15 per second while fever mode is on.
		if (DataClass.Instance.gameData.FeverGauge > 0) {
			DataClass.Instance.gameData.FeverGauge -= Time.smoothDeltaTime*0.01f*(DataClass.Instance.gameData.isFeverMode>0?15:1);
		}
		if (DataClass.Instance.gameData.isRivalFever > 0) {
			// Rival fever drains 0.15 per second, so a meter at 1.05 lasts about seven seconds
			// before it is clamped to zero and rival fever ends.
			DataClass.Instance.gameData.rivalFever -= Time.smoothDeltaTime * 0.01f * 15;
			if (DataClass.Instance.gameData.rivalFever < 0) {
				DataClass.Instance.gameData.rivalFever = 0;
				DataClass.Instance.gameData.isRivalFever = 0;
			}
		}
		// Ends the match only while the FSM waits for a throw, so a throw already under way is
		// allowed to finish.
		if(DataClass.Instance.gameData.LeftTime == 0 && fsm.ActiveStateName == "throwingWait") fsm.SendEvent("GAME_END");
	}

	/// <summary>
	/// Release offset is scaled by 200 and by difficulty, then divided by the target-area item
	/// magnitude: offset (0.1, -0.05), difficulty 1 and magnitude 2 give (10, -5, 0).
	/// </summary>
	private Vector3 GetBallControlVector() {
		var offsetFactor = DataClass.Instance.gameData.releaseOffsetFromEndPoint;
		return new Vector3(offsetFactor.x * 200, offsetFactor.y * 200, 0)*DataClass.Instance.gameData.difficulty/DataClass.Instance.userData.GetItemAbilityMagnitude(ItemAbilityType.ExpandTargetArea);
	}

	private void FeverStart() {
		DCUtility.soundPopAtOrigin("powerUp",false);
		modelControl.FeverStart();
	}

	private void FeverEnd() {
		modelControl.FeverEnd();
	}

	private IEnumerator WaitForLastBallJudgeCO() {
		yield return null; //1Frame待機
		var lastBall = DataClass.Instance.gameData.lastBall;
		var rivalLastBall = DataClass.Instance.gameData.currentGameType == GameType.VersusGame
			? DataClass.Instance.gameData.rivalLastBall
			: null;
		if (lastBall == null || !lastBall.gameObject.activeSelf) {
			if (rivalLastBall == null || !rivalLastBall.gameObject.activeSelf) {
				fsm.SendEvent("LASTBALL_JUDGE");
				yield break;
			}
		}

		while (true) {
			if (lastBall == null || lastBall.isJudgeEnd) {
				if (rivalLastBall == null || rivalLastBall.isJudgeEnd) {
					fsm.SendEvent("LASTBALL_JUDGE");
					break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Win and loss each set a random entry value of 0 or 1 and fire matching body and face
	/// triggers. A result camera effect is then spawned at the model and the ball is removed, and
	/// NEXT is sent after a wait of 3.
	/// </summary>
	public virtual void StartResultAnim() {
		DCAnimation.Stop(gameObject);
		if (GameIsWin() == 0) {
			GameObjectProvider.Instance.StartupObject("winMessage");
			modelControl.anim.SetFloat(enterRandomHash, Random.Range(0, 2));
			modelControl.anim.SetTrigger(winTriggerHash);
			modelControl.anim.SetTrigger(winFaceTriggerHash);
			DCUtility.soundPopAtOrigin("hail", false);
		} else {
			GameObjectProvider.Instance.StartupObject("loseMessage");
			GameObjectProvider.Instance.StartupObject("lose");
			modelControl.anim.SetFloat(enterRandomHash,Random.Range(0,2));
			modelControl.anim.SetTrigger(loseTriggerHash);
			modelControl.anim.SetTrigger(loseFaceTriggerHash);
			DCUtility.soundPopAtOrigin("heckling", false);
		}

		PoolManager.Pools["effect"].Spawn(GameObjectProvider.Instance.GetPrefabObject("resultCam"),
			modelControl.transform.position, modelControl.transform.rotation);
		DetachBall();

		DCAnimation.AddWaitAnim(gameObject, 3, () => fsm.SendEvent("NEXT"),true,true);
		
	}
}
