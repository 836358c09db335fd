/*
 * Tests throwing and what follows it: launch velocity against the goal point, release offset,
 * cancelled and held touches, goal and miss judging, super shots and their event cameras, player
 * placement, and how matches end. Start runs a match and returns its GameControl. Throw touches at
 * one point and releases at another, with releaseX moving the release sideways. Several tests call
 * GameControl methods directly, such as PlacePlayer, PositionMove, SuperShotTest, DrinkSoda,
 * GameIsWin and StartResultAnim, to check single steps.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>Throwing, goal judging, super shots, event cameras, placement and the end of a match.</summary>
public class ThrowTests : SceneTest
{
	private GameControl Start(string mode)
	{
		Run("match " + mode);
		return DataClass.Instance.gameControl;
	}

	private BallObject Throw(float releaseX = 640)
	{
		Run("touch 640 100", "release " + releaseX + " 576");
		return Game.lastBall;
	}

	[Fact]
	public void TouchDragReleaseThrowsTheBallOnAnArcThroughTheGoalAndAGoalScores()
	{
		Start("versus");
		var ball = Throw();
		// A released ball is under physics, not kinematic.
		Assert.False(ball.rigidbody.isKinematic);
		// Released on the gauge's end point: no deviation, so the arc passes through the goal point.
		var v = ball.rigidbody.velocity;
		var goal = PositionData.Instance.GetGoalInPos();
		var flat = new Vector3(goal.x - ball.transform.position.x, 0, goal.z - ball.transform.position.z);
		// t is the time to cover the flat distance at the flat speed; the height under gravity, y
		// + v.y*t + g*t*t/2, must land in the half unit above the goal point.
		var t = flat.magnitude / new Vector3(v.x, 0, v.z).magnitude;
		Assert.InRange(ball.transform.position.y + v.y * t + Physics.gravity.y * t * t / 2, goal.y, goal.y + 0.5f);
		// The flat aim must point at the goal within 0.1 degrees.
		Assert.InRange(Vector3.Angle(flat, new Vector3(v.x, 0, v.z)), 0, 0.1f);
		Run("contact GoalTop", "contact GoalBottom");
		Assert.Equal(2, Game.CurrentScore);
	}

	[Fact]
	public void ReleaseOffsetTurnsTheThrowAndCancelsAndTipsStopTheFinger()
	{
		var game = Start("arcade");
		var straight = Throw().rigidbody.velocity;
		Run("wait 1");
		var right = Throw(900);
		// Releasing at x 900 instead of 640 adds velocity along the ball's right axis.
		Assert.True(Vector3.Dot(right.rigidbody.velocity - straight, right.transform.rotation * Vector3.right) > 0);
		// A drag in the other direction throws nothing, so throwBall stays at 2.
		Run("wait 1", "touch 640 300", "release 640 100");
		Assert.Equal("throwingWait", game.fsm.ActiveStateName);
		Assert.Equal(2, (int)Game.throwBall);
		// Holding the touch for 4 seconds before releasing also throws nothing.
		Run("touch 640 100", "wait 4", "release 640 576");
		Assert.Equal(2, (int)Game.throwBall);

		SettingData.Instance.tipEnable = 1;
		Start("arcade");
		// With tips on, a new match freezes time, and the throw made then is not counted.
		Assert.Equal(0f, Time.timeScale);
		Throw();
		Assert.Equal(0, (int)Game.throwBall);
	}

	[Fact]
	public void RingTouchIsAnOrdinaryGoalBouncesMissAndEachBallIsJudgedOnce()
	{
		Start("arcade");
		Throw();
		// A ring touch still scores 1 but is not a clean goal; the repeated GoalBottom adds
		// nothing, since a ball is judged once.
		Run("contact GoalRing", "contact GoalTop", "contact GoalBottom", "contact GoalBottom", "wait 6");
		Assert.Equal(1, Game.CurrentScore);
		Assert.Equal(1, Game.Combo);
		Assert.Equal(0, (int)Game.cleanGoalBall);

		Throw();
		// After a miss the ball stays active for 4 seconds and is gone by 6, when the combo
		// resets.
		Run("contact GoalBottom", "contact Board", "contact Floor", "wait 4");
		Assert.True(Game.lastBall.gameObject.activeSelf);
		Run("wait 2");
		Assert.False(Game.lastBall.gameObject.activeSelf);
		Assert.Equal(0, Game.Combo);
		Assert.Equal(1, Game.CurrentScore);
	}

	[Fact]
	public void ASuperShotDoublesTheScoreAndAnEventCameraTakesOverOutsideVersus()
	{
		var game = Start("arcade");
		Game.SuperShotPhase = 2;
		var ball = Throw();
		Assert.True(ball.isSuperShot);
		Assert.Equal(0, Game.SuperShotPhase);
		// Outside versus, the super shot's event camera takes over, so no main camera is found.
		Assert.Null(Camera.main);
		Run("contact GoalTop", "contact GoalBottom", "wait 0.3");
		Assert.Equal(4, Game.CurrentScore);
		// A second super shot while the first one's camera still runs is thrown too.
		Game.SuperShotPhase = 2;
		Assert.True(Throw().isSuperShot);
		// The second super shot is thrown and play returns to throwingWait.
		Assert.Equal("throwingWait", game.fsm.ActiveStateName);
		Run("wait 6");
		// Six seconds later the event camera has finished and the main camera is back.
		Assert.NotNull(Camera.main);

		game = Start("versus");
		Game.SuperShotPhase = 2;
		Game.isFeverMode = 1;
		ball = Throw();
		Assert.True(ball.isSuperShot);
		// In versus the main camera stays in place during a super shot.
		Assert.NotNull(Camera.main);
		// The reused ball sheds both its fever and super-shot particles.
		ball.BallDespawn();
		// After 1.5 seconds the same pooled ball is back on the ball anchor.
		Run("wait 1.5");
		Assert.Same(ball, game.modelControl.ballAnchor.GetComponentInChildren<BallObject>());
		Assert.Equal(0, ball.transform.childCount);
	}

	[Fact]
	public void NoSuperShotOnTheFirstThrowOfAGame()
	{
		// Tries up to 20 seeds: the first throw never gets phase 2, and SuperShotTest must give a
		// later throw one under at least one seed.
		for (var seed = 0; seed < 20; seed++)
		{
			Random.seed = seed;
			var game = Start("arcade");
			Assert.Equal(0, Game.SuperShotPhase);
			game.throwingCount = 1;
			game.SuperShotTest();
			if (Game.SuperShotPhase == 2) return;
		}
		Assert.Fail("a later throw never got a super shot");
	}

	[Fact]
	public void CamEventKeepsOneEventCameraAndGivesTheMainCameraBack()
	{
		var game = Start("arcade");
		Run("wait 1.5");
		game.DrinkSoda();
		var first = MainFsm.eventCamControlObj;
		game.DrinkSoda();
		// A second DrinkSoda replaces the event camera object and turns the first one off.
		Assert.NotSame(first, MainFsm.eventCamControlObj);
		Assert.False(first.activeSelf);
		Assert.Null(Camera.main);
		Run("wait 2.5");
		// After 2.5 seconds the event camera is cleared and the main camera returns.
		Assert.Null(MainFsm.eventCamControlObj);
		Assert.NotNull(Camera.main);
	}

	[Fact]
	public void PlacePlayerDressesTheModelAndThePlayerMovesEverySixThrows()
	{
		var game = Start("arcade");
		game.PlacePlayer();
		Assert.Equal("player01", game.modelControl.name);
		Assert.Equal("uniform01_player01", game.modelControl.GetComponent<ChangeUniform>().uniformRenderer[0].material.name);
		Assert.NotNull(game.modelControl.ballAnchor.GetComponentInChildren<BallObject>());
		var anchor = game.playerAnchor;
		for (var i = 1; i <= 12; i++)
		{
			var before = anchor.position;
			Throw();
			Run("wait 1.1");
			// The anchor moves only on throws 6 and 12, and the camera anchor always sits at (4,
			// 16, -20) in the player anchor's space.
			Assert.Equal(i % 6 == 0, before != anchor.position);
			Assert.Equal(anchor.TransformPoint(new Vector3(4, 16, -20)), CameraControl.Instance.camPosAnchor.position);
		}

		Start("versus");
		for (var i = 0; i < 5; i++)
		{
			game = DataClass.Instance.gameControl;
			game.PositionMove();
			// Each PositionMove in versus keeps the player more than 20 units from the rival's
			// anchor.
			Assert.True(Vector3.Distance(VersusRivalControl.Instance.rivalAnchor.position, game.playerAnchor.position) > 20);
		}
	}

	[Fact]
	public void AVersusMatchEndsAtFortyFiveSecondsAndPlaysTheResult()
	{
		Start("versus");
		Throw();
		Run("contact GoalTop", "contact GoalBottom", "wait 48");
		// A goal followed by 48 seconds ends in a win; END then hides every result message.
		Assert.True(Shown("winMessage"));
		Run("send mainFsm SendEvent END");
		Assert.False(Shown("winMessage") || Shown("loseMessage") || Shown("lose"));

		var game = Start("versus");
		// At 44 seconds play goes on; at 45.1 the goalless match shows a loss, and 3.1 seconds
		// later it reaches end.
		Run("wait 44");
		Assert.Equal("throwingWait", game.fsm.ActiveStateName);
		Run("wait 1.1");
		Assert.Equal("result", game.fsm.ActiveStateName);
		Assert.True(Shown("lose") && Shown("loseMessage"));
		Assert.False(Shown("winMessage"));
		Run("wait 3.1");
		Assert.Equal("end", game.fsm.ActiveStateName);
	}

	private static bool Shown(string message)
	{
		return GameObjectProvider.Instance.GetObject(message).activeSelf;
	}

	[Fact]
	public void TheLastBallIsJudgedBeforeTheResultAndAWinShowsTheWinMessage()
	{
		var game = Start("arcade");
		// With no time left, the ball just thrown is judged in lastBallJudge before the result.
		Game.LeftTime = 0;
		Throw();
		Run("wait 1");
		Assert.Equal("lastBallJudge", game.fsm.ActiveStateName);
		Run("contact GoalTop", "contact GoalBottom", "wait 0.1");
		Assert.Equal("result", game.fsm.ActiveStateName);
		Assert.Equal(1, game.GameIsWin());
		// GameIsWin returns 1 here, and with TargetScore 1 the result shows the win message.
		Game.TargetScore = 1;
		game.StartResultAnim();
		Assert.True(GameObjectProvider.Instance.GetObject("winMessage").activeSelf);
	}

	[Fact]
	public void CameraControlSwitchesTheListenerAndSelectsTheShopViews()
	{
		Assert.True(DataClass.Instance.uiCam.GetComponent<AudioListener>().enabled);
		Start("arcade");
		// Starting a match moves the active audio listener from the UI camera to the main camera.
		Assert.False(DataClass.Instance.uiCam.GetComponent<AudioListener>().enabled);
		Assert.True(DataClass.Instance.mainCam.GetComponent<AudioListener>().enabled);
		Run("send mainFsm SendEvent END", "send mainFsm SendEvent VERSUS");
		// The versus menu uses view0, the shop view1, and the court category view3's rotation.
		Assert.Equal(session.scene.objects["view0"].transform.position, CameraControl.Instance.camPosAnchor.position);
		Run("send mainFsm SendEvent SHOP");
		Assert.Equal(session.scene.objects["view1"].transform.position, CameraControl.Instance.camPosAnchor.position);
		Run("send shop ButtonAct_Court", "wait 1");
		Assert.Equal(session.scene.objects["view3"].transform.rotation, CameraControl.Instance.camRotAnchor.rotation);
	}
}
