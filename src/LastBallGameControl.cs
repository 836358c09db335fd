/*
 * Runs a game mode in which each missed ball uses up one of a limited count. Each goal retunes
 * difficulty and throw duration from curves keyed by the goal count. Once the balls run out, the
 * state machine ends the game, and the result screen compares the score with the stored best. It
 * then plays the win or lose animation and, after three seconds, sends NEXT.
 */
using UnityEngine;
using System;
public class LastBallGameControl : GameControl {

	/// <summary>
	/// Returns 0 for a new record, 2 for a tie and 1 below the best; StartResultAnim treats only 0
	/// as a win, so a tie plays the lose branch.
	/// </summary>
	public override int GameIsWin()
	{
		GameData gameData = DataClass.Instance.gameData;
		if (gameData.CurrentScore > DataClass.Instance.userData.gameRecord.lastBallGameBestScore)
		{
			//得分大于最好成绩，破纪录；
			return 0;
		}
		else if (gameData.CurrentScore == DataClass.Instance.userData.gameRecord.lastBallGameBestScore)
		{
			//得分等于最好成绩，再次成功；
			return 2;
		}
		else
		{
			//得分小于最好成绩，非常遗憾；
			return 1;
		}
	}

	public override void GoalEvent(BallObject ball)
	{
		GameData gameData = DataClass.Instance.gameData;
		// Both curves are read at the goal count held in gameData before base.GoalEvent runs.
		gameData.difficulty = DataClass.Instance.appData.difficultyCurve.Evaluate (gameData.goalBall);
		gameData.throwDurarion = DataClass.Instance.appData.throwDurarionCurve.Evaluate (gameData.goalBall);
		base.GoalEvent (ball);
	}

	public override void CleanGoalEvent (BallObject ball)
	{
		GameData gameData = DataClass.Instance.gameData;
		gameData.difficulty = DataClass.Instance.appData.difficultyCurve.Evaluate (gameData.goalBall);
		gameData.throwDurarion = DataClass.Instance.appData.throwDurarionCurve.Evaluate (gameData.goalBall);
		base.CleanGoalEvent (ball);
	}

	public override void NoGoalEvent(BallObject ball)
	{
		// The decrement comes before the check, so the miss that takes LeftBall to 0 sends
		// GAME_END, and the base handler still runs afterwards.
		DataClass.Instance.gameData.LeftBall--;
		if (DataClass.Instance.gameData.LeftBall == 0)
		{
			fsm.SendEvent("GAME_END");
		}
		base.NoGoalEvent(ball);
	}

	public override void TestGameResult()
	{
		if (DataClass.Instance.gameData.LeftBall > 0)
		{
			fsm.SendEvent("GAME_CONTINUE");
		}
		else
		{
			fsm.SendEvent("GAME_END");
		}
	}

	public override void StartResultAnim()
	{
		DCAnimation.Stop(gameObject);
		if (GameIsWin() == 0)
		{
			GameObjectProvider.Instance.StartupObject("recordMessage");
			modelControl.anim.SetFloat(enterRandomHash, UnityEngine.Random.Range(0, 2));
			modelControl.anim.SetTrigger(winTriggerHash);
			modelControl.anim.SetTrigger(winFaceTriggerHash);
			DCUtility.soundPopAtOrigin("hail");
		}
		else
		{
			GameObjectProvider.Instance.StartupObject("recordFMessage");
			GameObjectProvider.Instance.StartupObject("lose");
			modelControl.anim.SetFloat(enterRandomHash, UnityEngine.Random.Range(0, 2));
			modelControl.anim.SetTrigger(loseTriggerHash);
			modelControl.anim.SetTrigger(loseFaceTriggerHash);
			DCUtility.soundPopAtOrigin("heckling");
		}
		PathologicalGames.PoolManager.Pools["effect"].Spawn(GameObjectProvider.Instance.GetPrefabObject("resultCam"), modelControl.transform.position, modelControl.transform.rotation);
		
		DetachBall();
		// Waits 3 seconds after detaching the ball, then sends NEXT to leave the result state.
		DCAnimation.AddWaitAnim(gameObject, 3.0f, () => fsm.SendEvent("NEXT"), true, true);
		
	}

}
