/*
 * Exercises the shop screen and the user-data rules beneath it: browsing with wrap-around, unlock
 * and purchase costs, notices, back navigation and saving. It also calls ConsumeCost, GetItemAt
 * and TryUnlock directly. UI tests send button actions to named objects and read texts by object
 * name. Dialog looks up a spawned dialog by name under uiAnchor and returns its component. Main
 * reads the main FSM's active state to check where Back returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop: browsing, unlocking, buying, going back and saving, and the rules it rests on.</summary>
public class ShopTests : SceneTest
{
	private string Text(string name) { return session.scene.objects[name].GetComponent<Text>().text; }
	private bool Shows(string name) { return session.scene.objects[name].activeInHierarchy; }
	/// <summary>
	/// Looks the dialog up by name under uiAnchor, where the asserts below expect spawned dialogs
	/// and notices.
	/// </summary>
	private T Dialog<T>(string name) where T : class { return session.scene.uiAnchor.FindChild(name).GetComponent<T>(); }
	private string Main { get { return session.scene.mainFsm.ActiveStateName; } }

	[Fact]
	public void TheShopOpensOnTheEquippedItemWrapsBothWaysAndShowsEachItem()
	{
		// The shop opens on the equipped ball02 item, which shows use because it was purchased.
		User.ballSerial = "ball02";
		User.purchasedItem.Add("ball02");
		Run("send mainFsm SendEvent SHOP");
		Assert.Equal("Gold Ball", Text("itemName"));
		Assert.True(Shows("use"));
		Run("send shop ButtonAct_Next");
		Assert.Equal(new[] { "Fire Ball", "Fever score +2", "Score 20 goals", "5", "10" },
			new[] { Text("itemName"), Text("itemDescription"), Text("itemUnlock"), Text("unlockPriceNum"), Text("priceNum") });
		Assert.True(Shows("lockOverlay") && Shows("buy"));
		Run("send shop ButtonAct_Next");
		// Browsing a locked item leaves ballSerial unchanged, while landing on an unlocked one
		// equips it.
		Assert.True(Shows("lockOverlay") && Shows("free"));
		Assert.Equal("ball02", User.ballSerial);
		Run("send shop ButtonAct_Next");
		Assert.Equal("Street Ball", Text("itemName"));
		Assert.False(Shows("lockOverlay"));
		Assert.Equal("ball01", User.ballSerial);
		// From Street Ball, Prev wraps back to the last ball, Wide Ball.
		Run("send shop ButtonAct_Prev");
		Assert.Equal("Wide Ball", Text("itemName"));

		// After browsing uniforms and going back, the shop reopens in the uniform category on Home
		// Uniform, not on the item browsed last.
		Run("send shop ButtonAct_Uniform", "send shop ButtonAct_Next", "send shop ButtonAct_Back", "send mainFsm SendEvent SHOP");
		Assert.Equal("Home Uniform", Text("itemName"));
	}

	[Fact]
	public void UnlockAsksTheCostThenSpendsItAndTellsOrTellsWhatIsShort()
	{
		User.CoinNum = 300;
		Run("send mainFsm SendEvent SHOP", "send shop ButtonAct_Prev", "send shop ButtonAct_Unlock");
		var cost = Dialog<CostDialogue>("dlgCost").costControl.Cost;
		// Prev from the first ball reaches Wide Ball, whose unlock costs 300 coins.
		Assert.Equal((DCCostType.coin, 300), (cost.type, cost.num));
		// Choosing 1 in the cost dialog declines, so nothing is spent or unlocked.
		Run("send dlgCost ButtonAct_Select 1");
		Assert.Equal(300, User.CoinNum);
		Assert.Empty(User.unlockedList);

		// Choosing 0 pays all 300 coins, unlocks ball04, names it in the unlock notice and, once
		// closed, equips it.
		Run("send shop ButtonAct_Unlock", "send dlgCost ButtonAct_Select 0");
		Assert.Equal(0, User.CoinNum);
		Assert.Equal(new[] { "ball04" }, User.unlockedList);
		Assert.Equal("Wide Ball", Dialog<NoticeBallUnlock>("dlgUnlockBall").itemNameText.text);
		Run("send dlgUnlockBall ButtonAct_Close");
		Assert.False(Shows("lockOverlay"));
		Assert.Equal("ball04", User.ballSerial);

		// The next item's unlock is charged in bucks; the player has none, so a notice says so and
		// the list is unchanged.
		Run("send shop ButtonAct_Prev", "send shop ButtonAct_Unlock", "send dlgCost ButtonAct_Select 0");
		Assert.Equal("Not enough bucks", Dialog<Notice>("notice").titleText.text);
		Assert.Equal(new[] { "ball04" }, User.unlockedList);
	}

	[Fact]
	public void PurchaseRefusesALockedItemBuysAnAffordableOneAndTellsWhenCoinsAreShort()
	{
		User.CoinNum = 150;
		User.BucksNum = 20;
		Run("send mainFsm SendEvent SHOP", "send shop ButtonAct_Prev", "send shop ButtonAct_Prev", "send shop ButtonAct_Purchase");
		// Buying a locked item is refused with a notice, and no bucks are spent.
		Assert.Equal("Locked", Dialog<Notice>("notice").titleText.text);
		Assert.Equal(20, User.BucksNum);
		Assert.Empty(User.purchasedItem);
		Run("send notice ButtonAct_Select 0");

		// Away Uniform: no unlock condition, though it has a paid instant-unlock cost.
		Run("send shop ButtonAct_Uniform", "send shop ButtonAct_Next");
		Assert.False(Shows("lockOverlay"));
		Run("send shop ButtonAct_Purchase");
		// Buying Away Uniform uses all 150 coins, records the purchase and equips it.
		Assert.Equal(0, User.CoinNum);
		Assert.Equal(new[] { "uniform02" }, User.purchasedItem);
		Assert.True(Shows("use"));
		Assert.Equal("uniform02", User.uniformSerial);

		Run("send shop ButtonAct_Court", "send shop ButtonAct_Next", "send shop ButtonAct_Purchase");
		// With no coins left, the court purchase is refused and the purchase list keeps its one
		// item.
		Assert.Equal("Not enough coins", Dialog<Notice>("notice").titleText.text);
		Assert.Single(User.purchasedItem);
	}

	[Fact]
	public void AGoalUnlocksWhatItsConditionNowAllowsWithANotice()
	{
		User.gameRecord.goalNum = 19;
		// A goal that raises goalNum from 19 to 20 unlocks ball03 and spawns its notice.
		Run("match versus", "wait 1.1", "touch 640 100", "release 640 576", "contact GoalTop", "contact GoalBottom");
		Assert.Equal(new[] { "ball03" }, User.unlockedList);
		Assert.Equal("Fire Ball", Dialog<NoticeBallUnlock>("dlgUnlockBall").itemNameText.text);
	}

	[Fact]
	public void BackReturnsWhereTheShopWasOpenedFromAlsoAfterTheCreditShop()
	{
		Run("send mainFsm SendEvent SHOP", "send shop ButtonAct_Back");
		Assert.Equal("title", Main);
		foreach (var mode in new[] { "VERSUS", "ARCADE", "LASTBALL" })
		{
			Run("send mainFsm SendEvent " + mode, "send mainFsm SendEvent SHOP", "send mainFsm SendEvent CREDIT",
				"send mainFsm SendEvent BACK", "send shop ButtonAct_Back");
			// The expected state is built from the mode, so LASTBALL gives lastBallPrepare; the
			// CREDIT and BACK steps show the return point survives a visit to the credit shop.
			Assert.Equal(mode.ToLower().Replace("ball", "Ball") + "Prepare", Main);
			Run("send mainFsm SendEvent BACK");
		}
	}

	[Fact]
	public void ClosingTheShopSavesPurchasesUnlocksAndEquippedItemsForTheNextStart()
	{
		User.CoinNum = 600;
		// Buying ball02 and unlocking court03 use up all 600 coins, and Back saves the result.
		Run("send mainFsm SendEvent SHOP", "send shop ButtonAct_Next", "send shop ButtonAct_Purchase",
			"send shop ButtonAct_Court", "send shop ButtonAct_Prev", "send shop ButtonAct_Unlock", "send dlgCost ButtonAct_Select 0",
			"send dlgUnlockBG ButtonAct_Close", "send shop ButtonAct_Back");
		PlayerPrefs.Reload();
		new Session();
		Assert.Equal(new[] { "ball02" }, User.purchasedItem);
		Assert.Equal(new[] { "court03" }, User.unlockedList);
		Assert.Equal(("ball02", "court03", 0), (User.ballSerial, User.courtSerial, User.CoinNum));
	}

	[Fact]
	public void ConsumeCostTakesOnlyWhatThePlayerHasAndCountsSpentCoins()
	{
		User.CoinNum = 10;
		User.BucksNum = 3;
		// A free cost succeeds whatever its num, while costs above the balance return false
		// without spending.
		Assert.True(User.ConsumeCost(new DCCost { type = DCCostType.free, num = 99 }));
		Assert.False(User.ConsumeCost(new DCCost { type = DCCostType.coin, num = 11 }));
		Assert.False(User.ConsumeCost(new DCCost { type = DCCostType.bucks, num = 4 }));
		Assert.Equal((10, 3, 0), (User.CoinNum, User.BucksNum, Game.CoinConsumeNum));
		Assert.True(User.ConsumeCost(new DCCost { type = DCCostType.coin, num = 10 }));
		Assert.True(User.ConsumeCost(new DCCost { type = DCCostType.bucks, num = 3 }));
		// Only coin costs add to CoinConsumeNum, so spending 10 coins and 3 bucks leaves it at 10.
		Assert.Equal((0, 0, 10), (User.CoinNum, User.BucksNum, Game.CoinConsumeNum));
	}

	[Fact]
	public void GetItemAtWrapsAroundBothWays()
	{
		// With four balls, index 4 wraps to the first, and both -1 and -5 wrap to the last.
		Assert.Equal("ball01", BallProperty.GetItemAt(4).serial);
		Assert.Equal("ball04", BallProperty.GetItemAt(-1).serial);
		Assert.Equal("ball04", BallProperty.GetItemAt(-5).serial);
	}

	[Fact]
	public void TryUnlockAddsEachItemOnceWhenItsConditionIsMetAndNoticesOnlyWhenAsked()
	{
		User.LevelNum = 3;
		User.gameRecord.goalNum = 19;
		User.gameRecord.cleanGoalNum = 10;
		User.gameRecord.throwNum = 99;
		User.TryUnlock(false);
		// These records unlock only uniform03 and player02, and passing false spawns no notice.
		Assert.Equal(new[] { "uniform03", "player02" }, User.unlockedList);
		Assert.Equal(0, session.scene.uiAnchor.childCount);

		User.LevelNum = 5;
		User.gameRecord.goalNum = 20;
		User.gameRecord.throwNum = 100;
		User.TryUnlock(true);
		// The second call adds nothing, so each item is unlocked once; the three notices all come
		// from the first call.
		User.TryUnlock(true);
		Assert.Equal(new[] { "uniform03", "player02", "ball03", "ball04", "court03" }, User.unlockedList);
		Assert.Equal(3, session.scene.uiAnchor.childCount);
	}
}
