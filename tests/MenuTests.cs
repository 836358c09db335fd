/*
 * Drives a scene session through scripted command lines and checks what the UI shows: the menu and
 * match status bars, the tip panels, the sign-in button, and per-user flags kept in saved data.
 * Each test starts from the scene SceneTest builds. It acts either by setting DataClass user or
 * game data directly or by Run commands such as match, touch, release, contact, send and wait. It
 * then reads scene objects back by name through the three helpers. Persistence checks save, reload
 * PlayerPrefs and build a new Session before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu and in-match status bars, the tips and the sign-in button.</summary>
public class MenuTests : SceneTest
{
	/// <summary>
	/// Uses activeInHierarchy, so an object counts as hidden when any of its parents is inactive,
	/// not only when it is itself.
	/// </summary>
	private bool Showing(string name) { return session.scene.objects[name].activeInHierarchy; }
	private string Text(string name) { return session.scene.objects[name].GetComponent<Text>().text; }
	private float Fill(string name) { return session.scene.objects[name].GetComponent<Image>().fillAmount; }

	[Fact]
	public void TheMenuBarShowsThePlayerFollowsChangesAndShowsFreeBucksOnceTheTimerCompletes()
	{
		Assert.Equal("PLAYER", Text("playerName"));
		Assert.Equal("1", Text("levelText"));
		User.CoinNum = 120;
		User.BucksNum = 5;
		User.ExpNum = 10;
		Assert.Equal("120", Text("coinText"));
		Assert.Equal("5", Text("bucksText"));
		// These asserts imply a level-1 need of 20: 10 experience fills half the gauge, and 20
		// raises the level and empties it.
		Assert.Equal(0.5f, Fill("expGauge"));
		User.ExpNum = 20;
		Assert.Equal("2", Text("levelText"));
		Assert.Equal(0f, Fill("expGauge"));
		Assert.False(Showing("freeBucks"));
		// freeBucks stays hidden until the scripted wait passes 301 seconds.
		Run("wait 301");
		Assert.True(Showing("freeBucks"));
	}

	[Fact]
	public void TheMatchBarShowsLevelExperienceModeAndCoinsGainedLessSpent()
	{
		// Plays one scored throw in a versus match started with argument 2; the match name is then
		// expected to read ROUND 3.
		Run("match versus 2", "touch 640 100", "release 640 576", "contact GoalTop", "contact GoalBottom");
		Assert.Equal("ROUND 3", Text("gameName"));
		Assert.True(Game.CoinGainNum > 0);
		Assert.Equal(Game.CoinGainNum.ToString(), Text("playCoinText"));
		Assert.Equal(User.ExpNum / 20f, Fill("playExpGauge"));
		// playCoinText shows coins gained less coins consumed, so setting CoinConsumeNum to 2
		// lowers the shown number by 2.
		Game.CoinConsumeNum = 2;
		Assert.Equal((Game.CoinGainNum - 2).ToString(), Text("playCoinText"));
		User.LevelNum = 100;
		User.ExpNum = 5;
		Assert.Equal("100", Text("playLevelText"));
		// At level 100 the gauge is expected full even with only 5 experience.
		Assert.Equal(1f, Fill("playExpGauge"));
		Run("match arcade");
		Assert.Equal("ARCADE ROUND 1", Text("gameName"));
		Run("match lastball");
		Assert.Equal("LAST BALL", Text("gameName"));
	}

	[Fact]
	public void TipsPauseTheMatchShowModeThenDragTipOnlyUntilSeenAndClosingResumes()
	{
		// SceneTest turns tips off for every test, so this test turns them back on.
		SettingData.Instance.tipEnable = 1;
		Run("match versus", "touch 640 100", "release 640 576");
		Assert.True(Showing("versusTip"));
		// While a tip shows, time is frozen and the throw tried right after is not counted.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, (int)Game.throwBall);
		Run("send tip ButtonAct_versusTipClose");
		Assert.True(Showing("dragTip"));
		// After both tips close and 0.7 seconds pass, the next throw counts and time runs again.
		Run("send tip ButtonAct_dragTipClose", "wait 0.7", "touch 640 100", "release 640 576");
		Assert.False(Showing("tip"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, (int)Game.throwBall);

		// Once its tips have been seen, versus shows no tip, while arcade still shows its own.
		Run("match versus");
		Assert.False(Showing("tip"));
		Run("match arcade");
		Assert.True(Showing("arcadeTip"));
		Assert.False(Showing("versusTip"));
	}

	[Fact]
	public void TheSignInButtonSignsInAndOutAndRefreshesTheRank()
	{
		// The rank stays hidden until the player is connected.
		Assert.True(Showing("notConnected"));
		Assert.False(Showing("rank"));
		Run("send title ButtonAct_Log");
		Assert.True(Showing("connecting"));
		// The connection resolves after a one-second wait, going from connecting to connected.
		Run("wait 1");
		Assert.True(Showing("connected"));
		Assert.True(Showing("rank"));
		Run("send title ButtonAct_Log");
		Assert.True(Showing("notConnected"));
		Assert.False(Showing("rank"));
	}

	[Fact]
	public void FlagsAreZeroUntilSetAndKeptWithTheSavedData()
	{
		// A flag reads 0 until it is set, and a later SetFlag replaces the earlier value.
		Assert.Equal(0, User.GetFlag("verusTipSeen"));
		User.SetFlag("verusTipSeen", 1);
		User.SetFlag("dragTipSeen", 1);
		User.SetFlag("verusTipSeen", 2);
		DataClass.Instance.SaveUserData();
		// Reloading the save file and building a new Session proves the flags come from saved
		// data, not from memory.
		PlayerPrefs.Reload();
		new Session();
		Assert.Equal(2, User.GetFlag("verusTipSeen"));
		Assert.Equal(1, User.GetFlag("dragTipSeen"));
		Assert.Equal(0, User.GetFlag("arcadeTipSeen"));
	}

	[Fact]
	public void AllFourTipsSeenTurnTipsOffForGoodAndATipLeftOpenClosesWithTheMatch()
	{
		SettingData.Instance.tipEnable = 1;
		// Ending a last-ball match while its tip is open closes the tip and restores normal time.
		Run("match lastball", "send mainFsm SendEvent END");
		Assert.False(Showing("tip"));
		Assert.Equal(1f, Time.timeScale);

		// With the other three tips seen, closing the last-ball tip turns tips off and writes
		// tipEnable 0 to PlayerPrefs.
		foreach (var flag in new[] { "verusTipSeen", "arcadeTipSeen", "dragTipSeen" }) User.SetFlag(flag, 1);
		Run("match lastball", "send tip ButtonAct_lastBallTipClose");
		Assert.Equal(0, SettingData.Instance.tipEnable);
		PlayerPrefs.Reload();
		Assert.Equal(0, PlayerPrefs.GetInt("tipEnable"));
		Run("match arcade");
		Assert.False(Showing("tip"));
		Assert.True(DataClass.Instance.gameControl.throwingEnable);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void APressWhileConnectingIsIgnoredAFailureShowsNotConnectedAndTheRankFollowsWhenShownAgain()
	{
		var results = 0;
		// Counts connection results to show that a second press while connecting adds no extra
		// attempt.
		System.Action<bool> count = ok => results++;
		GooglePlayConnection.ActionConnectionResultReceived += count;
		Run("send title ButtonAct_Log", "send title ButtonAct_Log", "wait 1");
		GooglePlayConnection.ActionConnectionResultReceived -= count;
		Assert.Equal(1, results);
		Assert.True(Showing("connected"));

		Run("send title ButtonAct_Log");
		// Set back at once so that later sign-ins in this test succeed.
		GooglePlayConnection.nextConnectSucceeds = false;
		Run("send title ButtonAct_Log", "wait 1");
		GooglePlayConnection.nextConnectSucceeds = true;
		Assert.True(Showing("notConnected"));

		// Signing in and then going to the shop and back to the title must still show the rank.
		Run("send title ButtonAct_Log", "send mainFsm SendEvent SHOP", "wait 1", "send mainFsm SendEvent BACK_TITLE");
		Assert.True(Showing("rank"));
	}
}
