/*
 * Plays scripted matches to check scoring, combos, coin and experience rewards, level-ups, fever,
 * fatigue and soda, last-ball mode and the saving of player data. Start runs a match and caches
 * its GameControl in the shared field game, which later asserts use for model, fsm and result
 * calls. Throw waits 1.1 seconds before its touch, and Goal follows a throw with the two goal
 * contacts. Reach sends OnTriggerEnter straight to a ball with each tagged object's collider, for
 * balls the player did not throw.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>Scoring and rewards, levels, fever, fatigue and soda, last-ball mode and the saved player data.</summary>
public class RewardTests : SceneTest
{
	/// <summary>
	/// Set only by Start, so it is null in a test that never calls it.
	/// </summary>
	private GameControl game;

	private void Start(string match)
	{
		Run("match " + match);
		game = DataClass.Instance.gameControl;
	}

	private BallObject Throw()
	{
		// Every call waits 1.1 seconds first, which spaces out throws made one after another in a
		// test.
		Run("wait 1.1", "touch 640 100", "release 640 576");
		return Game.lastBall;
	}

	private void Goal()
	{
		Throw();
		Run("contact GoalTop", "contact GoalBottom");
	}

	private static void Reach(BallObject ball, params string[] tags)
	{
		// Tags are sent in the order given, so passing GoalTop then GoalBottom matches the contact
		// commands used for thrown goals.
		foreach (var tag in tags) ball.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(tag).GetComponent<Collider>());
	}

	[Fact]
	public void GoalsRaiseScoreComboCoinsAndExperienceByCurvesAndItems()
	{
		User.ballSerial = "ball02";
		Start("arcade");
		Goal();
		// With ball02 equipped, one goal gives score 2, combo 1, 6 coins and 2 experience.
		Assert.Equal(new[] { 2, 1, 6, 2 }, new[] { Game.CurrentScore, Game.Combo, Game.CoinGainNum, User.ExpNum });
		// Setting userStat.coin to 10 makes the second goal raise CoinGainNum from 6 to 24, an
		// 18-coin goal.
		User.userStat.coin = 10;
		Goal();
		Assert.Equal(new[] { 4, 2, 24 }, new[] { Game.CurrentScore, Game.Combo, Game.CoinGainNum });
		Throw();
		var fever = Game.FeverGauge;
		// A thrown ball left unscored for 6 seconds resets the combo and drains the fever gauge by
		// about 0.15 to 0.17.
		Run("wait 6");
		Assert.Equal(0, Game.Combo);
		Assert.InRange(Game.FeverGauge, fever - 0.17f, fever - 0.15f);

		User.ballSerial = "ball03";
		Game.FeverGauge = 1;
		Game.SuperShotPhase = 2;
		Goal();
		// With a full gauge, a super shot and ball03, the goal is expected to add 2*2*2+2 = 10,
		// taking the score from 4 to 14.
		Assert.Equal(4 + 2 * 2 * 2 + 2, Game.CurrentScore);
	}

	[Fact]
	public void ARivalBallRaisesTheTargetAndTheRivalsFeverInstead()
	{
		Start("versus");
		var ball = PoolManager.Pools["ball"].Spawn(BallProperty.dict["ball01"].prefab, Vector3.zero, Quaternion.identity).GetComponent<BallObject>();
		// Spawned from the pool and started at the goal point rather than thrown, so only Reach
		// makes it score.
		ball.Init(PositionData.Instance.GetGoalInPos(), Vector3.zero, false, false, true);
		Reach(ball, "GoalTop", "GoalBottom");
		// The rival's goal adds 2 to TargetScore and 0.12 to rivalFever and leaves the player's
		// score and combo at 0.
		Assert.Equal(new[] { 0, 2, 0 }, new[] { Game.CurrentScore, Game.TargetScore, Game.Combo });
		Assert.Equal(0.12f, (float)Game.rivalFever, 3);
	}

	[Fact]
	public void ExperiencePastTheNeedRaisesTheLevelOnceAndCountsOnFromIt()
	{
		// 19 experience plus a goal's 2 passes the need of 20; the asserts expect level 2 with 0
		// experience, so the extra point is not carried over.
		User.ExpNum = 19;
		Start("arcade");
		Goal();
		Assert.Equal(2, User.LevelNum);
		Assert.Equal(0, User.ExpNum);
		Assert.True(GameObjectProvider.Instance.GetObject("levelUp").activeSelf);
		Goal();
		Assert.Equal(2, User.LevelNum);
		Assert.Equal(2, User.ExpNum);

		// At level 100 another goal leaves ExpNum at 2.
		User.LevelNum = 100;
		Goal();
		Assert.Equal(2, User.ExpNum);
	}

	[Fact]
	public void AFullFeverGaugeStartsFeverOnTheModelAndDrainingEndsIt()
	{
		Start("arcade");
		// 0.99 plus one goal fills the gauge, and fever starts.
		Game.FeverGauge = 0.99f;
		Goal();
		Assert.Equal(1, (int)Game.isFeverMode);
		Assert.True(game.modelControl.feverPtcStart.activeSelf);
		Assert.True(Throw().isFever);
		// Fever has drained within 8 seconds, and the start particles give way to the end
		// particles.
		Run("wait 8");
		Assert.Equal(0, (int)Game.isFeverMode);
		Assert.True(game.modelControl.feverPtcEnd.activeSelf);
		Assert.False(game.modelControl.feverPtcStart.activeSelf);
	}

	[Fact]
	public void ThrowsTireThePlayerAndSodaRefillsForCoinsAndGivesTheBallBack()
	{
		User.CoinNum = 15;
		Start("versus 10");
		Throw();
		// One throw drops fatigue from 100 to 90.
		Assert.Equal(90, Game.CurrentFatigue);
		// Drinking soda takes the ball off the hand and puts a drink on the drink anchor.
		Run("wait 1.1", "send versus DrinkSoda");
		Assert.Null(game.modelControl.ballAnchor.GetComponentInChildren<BallObject>());
		Assert.NotNull(game.modelControl.drinkAnchor.GetComponentInChildren<Transform>());
		Run("send versus RecoverFatigue", "send versus DrinkEnd");
		Assert.Equal(100, Game.CurrentFatigue);
		// The soda costs 10 of the 15 coins, so the bar shows -10 with nothing gained.
		Assert.Equal(5, User.CoinNum);
		Assert.Equal("-10", session.scene.objects["playCoinText"].GetComponent<UnityEngine.UI.Text>().text);
		Assert.NotNull(game.modelControl.ballAnchor.GetComponentInChildren<BallObject>());
		// Counts only active children of drinkAnchor, so inactive objects left there do not break
		// the check.
		Assert.Equal(0, game.modelControl.drinkAnchor.childCount - CountInactive(game.modelControl.drinkAnchor));
	}

	private static int CountInactive(Transform t)
	{
		var n = 0;
		foreach (Transform child in t) if (!child.gameObject.activeSelf) n++;
		return n;
	}

	[Fact]
	public void LastBallMissesUseBallsGoalsHardenAndTheLastMissEndsWithTheRecordCompared()
	{
		User.gameRecord.lastBallGameBestScore = 3;
		// The match starts with 2 balls; two goals then raise difficulty above 1 and cut
		// throwDurarion below 3.
		Start("lastball 2");
		Goal();
		Goal();
		Assert.True((float)Game.difficulty > 1);
		Assert.True(Game.throwDurarion < 3);
		Throw();
		// A miss uses one ball and goes back to throwingWait; the miss with the last ball moves on
		// to result.
		Run("wait 6");
		Assert.Equal(1, Game.LeftBall);
		Assert.Equal("throwingWait", game.fsm.ActiveStateName);
		Throw();
		Run("wait 6");
		Assert.Equal("result", game.fsm.ActiveStateName);
		Assert.True(GameObjectProvider.Instance.GetObject("recordMessage").activeSelf);

		// Raising the stored best to 4 makes GameIsWin return 2, and the result animation then
		// shows recordFMessage.
		User.gameRecord.lastBallGameBestScore = 4;
		Assert.Equal(2, game.GameIsWin());
		game.StartResultAnim();
		Assert.True(GameObjectProvider.Instance.GetObject("recordFMessage").activeSelf);
	}

	[Fact]
	public void ThePlayersDataIsSavedAtTheMatchEndAndLoadedAfterARestart()
	{
		User.CoinNum = 7;
		User.BucksNum = 3;
		User.SetFlag("dragTipSeen", 1);
		User.unlockedList.Add("ball04");
		Start("versus");
		Goal();
		// Waits 50 seconds so the versus match reaches its end state, where the data is saved.
		Run("wait 50");
		Assert.Equal("end", game.fsm.ActiveStateName);

		PlayerPrefs.Reload();
		var restarted = new Session();
		// 7 coins plus 5 from the goal give 12. One goal and one throw are counted, and the flag
		// and unlock survive the restart.
		Assert.Equal(new[] { 12, 3, 1, 2, 1, 1, 1 }, new[] { User.CoinNum, User.BucksNum, User.LevelNum, User.ExpNum,
			(int)User.gameRecord.goalNum, (int)User.gameRecord.throwNum, User.GetFlag("dragTipSeen") });
		Assert.Contains("ball04", User.unlockedList);
		Assert.Equal("ball01", User.ballSerial);
	}
}
