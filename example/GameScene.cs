/*
 * Builds the whole game scene in code: an inactive Scene root holding data, cameras, court
 * colliders, screens, object pools and one object per game mode, and an inactive Prefabs root
 * holding templates. Add names every object and records those outside the Prefabs tree in objects;
 * the constructor hands that set and the prefab list to GameObjectProvider at its end. The
 * constructor's order matters: prefabs exist before the pools look them up by name, screens exist
 * before ShowScreens is attached, and the scene root is switched on only once every field is
 * filled. ShowScreens shows each main state's screens, each mode's FSM handler runs the game
 * control's steps, and StartMatch sets up a match from outside.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene in code, as the engine would load it, from the game's own
/// classes, and plays the state machines' actions (PlayMaker actions and animation events).
/// </summary>
public class GameScene
{
	/// <summary>The screens each main state shows.</summary>
	private static readonly Dictionary<string, string[]> screens = new Dictionary<string, string[]>
	{
		{ "title", new[] { "title", "status" } },
		{ "versusPrepare", new[] { "versusPrepare", "status", "CameraControl" } },
		{ "arcadePrepare", new[] { "arcadePrepare", "status", "CameraControl" } },
		{ "lastBallPrepare", new[] { "lastBallPrepare", "status", "CameraControl" } },
		{ "shop", new[] { "shop", "status", "CameraControl" } },
		{ "creditShop", new[] { "creditShop", "status" } },
		{ "versus", new[] { "versus", "playStatus", "CameraControl" } },
		{ "arcade", new[] { "arcade", "playStatus", "CameraControl" } },
		{ "lastBall", new[] { "lastBall", "playStatus", "CameraControl" } },
	};

	/// <summary>The match's messages, which the game's code starts and the screens close.</summary>
	private static readonly string[] messages = { "energyUpMessage", "levelUp", "winMessage", "loseMessage", "lose", "recordMessage", "recordFMessage" };

	/// <summary>
	/// Maps names to every object Add places outside the Prefabs tree. A later object with the same
	/// name replaces the earlier entry, so the unlock price's freeIcon, coinIcon and bucksIcon are
	/// the ones found under those names, not the buy price's.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	public PlayMakerFSM mainFsm;
	public Transform uiAnchor;
	/// <summary>
	/// Inactive parent of every template; IsPrefab compares ancestors against it to keep template
	/// children out of objects.
	/// </summary>
	private Transform prefabRoot;
	/// <summary>
	/// Templates in creation order; Pool looks names up here, and GameObjectProvider receives it as
	/// an array.
	/// </summary>
	private readonly List<GameObject> prefabs = new List<GameObject>();

	public GameScene()
	{
		HostLoop.Reset();
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		var scene = Add("Scene", null);
		scene.SetActive(false);
		prefabRoot = Add("Prefabs", null).transform;
		prefabRoot.gameObject.SetActive(false);
		var root = scene.transform;

		var data = Add("DataClass", root).AddComponent<DataClass>();
		var provider = Add("GameObjectProvider", root).AddComponent<GameObjectProvider>();
		Add("SocialManager", root).AddComponent<SocialManager>();
		Add("ADFreeBucksTimer", root).AddComponent<ADFreeBucksTimer>();
		var uiCam = Add("uiCamera", root).AddComponent<Camera>();
		uiCam.gameObject.AddComponent<AudioListener>();

		// The game camera rig: position, rotation and shake anchors, the views the shop selects.
		var cameraControl = Add("CameraControl", root).AddComponent<CameraControl>();
		// Three nested anchors, camPos then camRot then camSpring, with the main camera at the
		// bottom, so position, rotation and the spring animation each move it at their own level.
		var camPos = Add("camPos", cameraControl.transform).transform;
		var camRot = Add("camRot", camPos).transform;
		var camSpring = Add("camSpring", camRot).transform;
		camSpring.gameObject.AddComponent<Animation>();
		var mainCam = Add("mainCamera", camSpring).AddComponent<Camera>();
		mainCam.tag = "MainCamera";
		mainCam.gameObject.AddComponent<AudioListener>();
		cameraControl.camPosAnchor = camPos;
		cameraControl.camRotAnchor = camRot;
		cameraControl.camSpringAnchor = camSpring;
		var views = new Transform[5];
		// Five views, view0 to view4, at x = 0, 3, 6, 9 and 12, height 5, z −15.
		for (var i = 0; i < views.Length; i++) views[i] = Add("view" + i, root, new Vector3(i * 3, 5, -15)).transform;
		cameraControl.CameraPosSelect = camPos.gameObject.AddComponent<DCSelectPosition>();
		cameraControl.CameraRotSelect = camRot.gameObject.AddComponent<DCSelectRotate>();
		// Both selectors share one array, so position and rotation choose from the same five
		// views.
		cameraControl.CameraPosSelect.targets = cameraControl.CameraRotSelect.targets = views;
		data.uiCam = uiCam;
		data.mainCam = mainCam;

		mainFsm = Add("mainFsm", root).AddComponent<PlayMakerFSM>();
		mainFsm.gameObject.AddComponent<MainFsm>().gameCamera = mainCam;

		// The court: where the player may stand, the goal and its triggers.
		var position = Add("PositionData", root).AddComponent<PositionData>();
		// Box places the object at the given point and sizes its collider; the two player areas
		// are 8 by 6 and flat.
		position.playerArea = new[] { Box("area1", position.transform, new Vector3(-10, 0, -20), new Vector3(8, 0, 6)),
			Box("area2", position.transform, new Vector3(25, 0, -20), new Vector3(8, 0, 6)) };
		position.ThreePtBallArea = new[] { Box("threePtArea", position.transform, new Vector3(0, 0, -25), new Vector3(20, 0, 2)) };
		position.goalPoint = Add("goalPoint", position.transform, new Vector3(0, 10, 0)).transform;
		position.goalLookAtPos = Add("goalLookAtPos", position.transform, new Vector3(0, 8, 0)).transform;
		position.postCamPos = new[] { Add("postCamPos1", position.transform, new Vector3(-5, 12, 5)).transform,
			Add("postCamPos2", position.transform, new Vector3(5, 12, 5)).transform };
		position.goalParticlePosition = Add("goalParticlePosition", position.transform, new Vector3(0, 9, 0)).transform;
		position.playerEnterPos = Add("playerEnterPos", position.transform, new Vector3(0, 0, -30)).transform;
		position.playerEnterVS1 = Add("playerEnterVS1", position.transform, new Vector3(-3, 0, -30)).transform;
		position.playerEnterVS2 = Add("playerEnterVS2", position.transform, new Vector3(3, 0, -30)).transform;
		var gameAnchor = Add("GameAnchor", root);
		gameAnchor.tag = "GameAnchor";
		var playerAnchor = Add("playerAnchor", gameAnchor.transform).transform;
		// Session.Contact finds these by tag; the two triggers, top at 10.5 and bottom at 9.5,
		// bracket the solid ring at 10.
		Goal("GoalTop", gameAnchor.transform, 10.5f, true);
		Goal("GoalBottom", gameAnchor.transform, 9.5f, true);
		Goal("GoalRing", gameAnchor.transform, 10, false);
		Goal("Board", gameAnchor.transform, 11, false);
		Goal("Floor", gameAnchor.transform, 0, false);

		var enterCam = Add("enterCam", root);
		Add("cam", enterCam.transform);
		enterCam.SetActive(false);
		Add("readyGo", root);
		// Messages start hidden, and ShowScreens hides them again on every main state change.
		foreach (var message in messages) Add(message, root).SetActive(false);
		Add("fingerPowerGauge", root).AddComponent<FingerPowerGauge>();
		var prepare = Add("prepareModel", root).AddComponent<PrepareModel>();
		prepare.ballAnchor = Add("previewBall", prepare.transform).transform;
		prepare.playerAnchor = Add("previewPlayer", prepare.transform).transform;
		var background = Add("background", root);
		background.AddComponent<BackgroundControl>();
		// Three court children; BackgroundControl.DisplayCourt keeps only the one whose name
		// equals the serial active.
		foreach (var court in new[] { "court01", "court02", "court03" }) Add(court, background.transform);

		// Must run before Pool, which finds prefabs by name in the list; with a missing name Find
		// returns null and the .transform access throws.
		BuildPrefabs();
		Pool("ball", root);
		// Only the effect pool gets prefabs, the three camera prefabs; the ball and player pools
		// start with none.
		Pool("effect", root, "postCam", "ballCamAnim", "ballCamAnim2");
		Pool("playerModel", root);
		BuildScreens(root);
		foreach (var mode in new[] { "versus", "arcade", "lastBall" }) BuildGame(mode, root, playerAnchor);
		// Created before the snapshot below, so it is in the provider's objects; Session searches
		// its children for dialogs.
		uiAnchor = Add("UIAnchor", root).transform;

		// A snapshot: anything added to objects after this line does not reach the provider.
		provider.objects = new List<GameObject>(objects.Values).ToArray();
		provider.prefabs = prefabs.ToArray();
		// Attached before the first SetState, so the title state's screens go through ShowScreens
		// as well.
		mainFsm.OnStateEnter += ShowScreens;
		foreach (var state in new[] { "versusPrepare", "arcadePrepare", "lastBallPrepare" })
		{
			// Event names come from the state names: versusPrepare gives VERSUS, arcadePrepare
			// ARCADE, lastBallPrepare LASTBALL.
			mainFsm.AddTransition("title", state.Replace("Prepare", "").ToUpper(), state);
			mainFsm.AddTransition(state, "SHOP", "shop");
			mainFsm.AddTransition(state, "BACK", "title");
		}
		mainFsm.AddTransition("title", "SHOP", "shop");
		mainFsm.AddTransition("shop", "CREDIT", "creditShop");
		mainFsm.AddTransition("creditShop", "BACK", "shop");
		mainFsm.AddTransition("shop", "BACK_VERSUS", "versusPrepare");
		mainFsm.AddTransition("shop", "BACK_ARCADE", "arcadePrepare");
		mainFsm.AddTransition("shop", "BACK_LASTBALL", "lastBallPrepare");
		mainFsm.AddTransition("shop", "BACK_TITLE", "title");
		// No transition leads into a match state; StartMatch enters it with SetState.
		foreach (var mode in new[] { "versus", "arcade", "lastBall" }) mainFsm.AddTransition(mode, "END", "title");

		// Activated only now, after every reference, pool, screen and transition is in place.
		scene.SetActive(true);
		mainFsm.SetState("title");
	}

	/// <summary>A named object of the scene (also what GameObjectProvider serves), optionally placed.</summary>
	private GameObject Add(string name, Transform parent, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = position;
		// Only objects with a parent that sit outside the Prefabs tree are recorded, so names
		// inside templates (cam, title, itemName, feverParticle) never overwrite scene entries of
		// the same name.
		if (parent != null && !IsPrefab(parent)) objects[name] = go;
		return go;
	}

	private BoxCollider Box(string name, Transform parent, Vector3 center, Vector3 size)
	{
		var box = Add(name, parent, center).AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	private void Goal(string tag, Transform parent, float height, bool trigger)
	{
		// Each goal part is a thin 1 × 0.2 × 1 box at x = z = 0, raised to the given height.
		var collider = Box(tag, parent, new Vector3(0, height, 0), new Vector3(1, 0.2f, 1));
		collider.tag = tag;
		collider.isTrigger = trigger;
	}

	private void Pool(string name, Transform root, params string[] byName)
	{
		var pool = Add(name + "Pool", root).AddComponent<SpawnPool>();
		// The pool's name is the bare name (ball, effect, playerModel), while its object has Pool
		// appended.
		pool.poolName = name;
		foreach (var prefab in byName) pool.prefabs.Add(prefabs.Find(p => p.name == prefab).transform);
	}

	/// <summary>A prefab: kept under the inactive root, copied by the pools and by InstancePrefab.</summary>
	private GameObject Prefab(string name)
	{
		var go = Add(name, prefabRoot);
		prefabs.Add(go);
		return go;
	}

	/// <summary>
	/// Each effect template carries a particle system and despawns itself after delay seconds.
	/// </summary>
	private GameObject Effect(string name, float delay)
	{
		var go = Prefab(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<DCSimpleDespawn>().delay = delay;
		return go;
	}

	/// <summary>An event camera; CamEvent (after the camera's own script) switches the main camera off while it runs.</summary>
	private void EventCamera(GameObject go, float despawnDelay, bool camEvent = true)
	{
		go.AddComponent<Camera>();
		if (camEvent) go.AddComponent<CamEvent>();
		// Only a positive delay adds DCSimpleDespawn: ballCamAnim and drinkCam get 2 seconds,
		// while postCam, ballCamAnim2 and resultCam get none.
		if (despawnDelay > 0) go.AddComponent<DCSimpleDespawn>().delay = despawnDelay;
	}

	private void BuildPrefabs()
	{
		// Five effect templates are built once and shared; every ball template below points at the
		// same five.
		GameObject goal = Effect("goalParticle", 1), cleanGoal = Effect("cleanGoalParticle", 1), fever = Effect("feverParticle", 5),
			superShot = Effect("superShotParticle", 5), feverGoal = Effect("feverGoalParticle", 1);
		foreach (var ball in new[] { "ball01", "ball02", "ball03", "ball04" })
		{
			var b = Prefab(ball).AddComponent<BallObject>();
			b.gameObject.AddComponent<Rigidbody>();
			b.gameObject.AddComponent<Collider>();
			b.goalParticle = goal;
			b.cleanGoalParticle = cleanGoal;
			b.feverParticle = fever;
			b.superShotParticle = superShot;
			b.feverGoalParticle = feverGoal;
		}
		// One fever pop template, shared by both player templates.
		var feverPop = Effect("feverPopEffect", 1);
		foreach (var player in new[] { "player01", "player02" })
		{
			var model = Prefab(player).AddComponent<PlayerModelControl>();
			model.anim = model.gameObject.AddComponent<Animator>();
			model.ballAnchor = Add("ballAnchor", model.transform).transform;
			// The held ball sits 2 up and 0.5 forward of the model's origin.
			model.ballAnchor.localPosition = new Vector3(0, 2, 0.5f);
			model.drinkAnchor = Add("drinkAnchor", model.transform).transform;
			var effects = Add("effects", model.transform).transform;
			model.feverParticle = Add("feverParticle", effects).AddComponent<ParticleSystem>();
			model.feverPtcStart = Add("feverPtcStart", effects);
			model.feverPtcEnd = Add("feverPtcEnd", effects);
			model.feverPopEffect = feverPop;
			model.gameObject.AddComponent<ChangeUniform>().uniformRenderer = new[] {
				Add("body", model.transform).AddComponent<SkinnedMeshRenderer>(), Add("shirt", model.transform).AddComponent<SkinnedMeshRenderer>() };
		}
		var post = Prefab("postCam").AddComponent<CameraAttachPost>();
		post.camObj = Add("cam", post.transform).transform;
		post.duration = 2;
		// postCam alone goes without CamEvent.
		EventCamera(post.gameObject, 0, false);
		EventCamera(Prefab("ballCamAnim").AddComponent<CameraAttachToBall>().gameObject, 2);
		var ballCam2 = Prefab("ballCamAnim2").AddComponent<CameraAttachToBall2>();
		ballCam2.duration = 2;
		EventCamera(ballCam2.gameObject, 0);
		EventCamera(Prefab("drinkCam"), 2);
		EventCamera(Prefab("resultCam"), 0);
		Prefab("obj-drink");

		// Dialog templates: notice and dlgCost get the full Notice layout, and the four unlock
		// notices get only an item name text.
		Dialog<Notice>("notice");
		var cost = Dialog<CostDialogue>("dlgCost");
		// The dialog's price is a cost control named cost, so its parts are costNum and costType.
		cost.costControl = CostControl("cost", cost.transform);
		UnlockNotice<NoticeBallUnlock>("dlgUnlockBall");
		UnlockNotice<NoticeUniformUnlock>("dlgUnlockUniform");
		UnlockNotice<NoticeBGUnlock>("dlgUnlockBG");
		UnlockNotice<NoticePlayerUnlock>("dlgUnlockPlayer");
	}

	private void UnlockNotice<T>(string name) where T : NoticeUnlock, new()
	{
		var notice = Prefab(name).AddComponent<T>();
		notice.itemNameText = Text("itemName", notice.transform);
	}

	/// <summary>
	/// Builds the shared Notice layout: a title, an icon, a description, and ok and cancel buttons
	/// each with a label. It returns the typed component so callers can add their own parts, as
	/// dlgCost adds a price.
	/// </summary>
	private T Dialog<T>(string name) where T : Notice, new()
	{
		var dialog = Prefab(name).AddComponent<T>();
		dialog.titleText = Text("title", dialog.transform);
		dialog.iconImage = Add("icon", dialog.transform).AddComponent<Image>();
		dialog.descriptionText = Text("description", dialog.transform);
		dialog.okButton = Add("ok", dialog.transform);
		dialog.okLabel = Text("okLabel", dialog.okButton.transform);
		dialog.cancelButton = Add("cancel", dialog.transform);
		dialog.cancelLabel = Text("cancelLabel", dialog.cancelButton.transform);
		return dialog;
	}

	private Text Text(string name, Transform parent)
	{
		return Add(name, parent).AddComponent<Text>();
	}

	private bool IsPrefab(Transform t)
	{
		// Walks from t up through its parents and returns true if t itself or any ancestor is the
		// prefab root; it returns false on reaching the top.
		for (; t != null; t = t.parent) if (t == prefabRoot) return true;
		return false;
	}

	private DCTab Tab(string name, Transform parent, params string[] tabNames)
	{
		var tab = Add(name, parent).AddComponent<DCTab>();
		// Each tab name becomes a child in the given order, so tabs[i] is the i-th name.
		tab.tabs = Array.ConvertAll(tabNames, n => Add(n, tab.transform));
		return tab;
	}

	private DCCostControl CostControl(string name, Transform parent)
	{
		var control = Add(name, parent).AddComponent<DCCostControl>();
		control.numText = Text(name + "Num", control.transform);
		// The icon order free, coin, bucks matches DCCostType (0, 1, 2), which DCCostControl.Cost
		// uses as the tab index: a cost of 10 coins shows 10 and selects coinIcon.
		control.typeTab = Tab(name + "Type", control.transform, "freeIcon", "coinIcon", "bucksIcon");
		foreach (var icon in control.typeTab.tabs) icon.AddComponent<Image>();
		return control;
	}

	private DCNumberCounting Number(string name, Transform parent)
	{
		var number = Add(name, parent).AddComponent<DCNumberCounting>();
		// The text child takes the name plus Text, such as coinText.
		number.numberText = Text(name + "Text", number.transform);
		return number;
	}

	private void BuildScreens(Transform root)
	{
		var title = Add("title", root);
		title.AddComponent<TitleRankControl>().rankDisplay = Add("rank", title.transform);
		title.AddComponent<GPLoginUI>().loginState = Tab("loginState", title.transform, "connected", "notConnected", "connecting");
		// Plain objects; ShowScreens only switches them on and off.
		foreach (var name in new[] { "versusPrepare", "arcadePrepare", "lastBallPrepare", "creditShop" }) Add(name, root);

		var status = Add("status", root).AddComponent<Status>();
		status.levelText = Text("levelText", status.transform);
		status.expGaugeImage = Add("expGauge", status.transform).AddComponent<Image>();
		status.playerNameText = Text("playerName", status.transform);
		status.coinText = Number("coin", status.transform);
		status.bucksText = Number("bucks", status.transform);
		status.freeBucksObj = Add("freeBucks", status.transform);

		var play = Add("playStatus", root).AddComponent<PlayStatus>();
		play.levelText = Text("playLevelText", play.transform);
		play.expGaugeImage = Add("playExpGauge", play.transform).AddComponent<Image>();
		play.gameNameText = Text("gameName", play.transform);
		play.coinText = Number("playCoin", play.transform);

		var shop = Add("shop", root).AddComponent<Shop>();
		shop.shopBtnTab = Tab("shopBtn", shop.transform, "buy", "use", "free");
		// The price sits on the buy button, the condition and the unlock price on the lock overlay.
		shop.costControl = CostControl("price", shop.shopBtnTab.tabs[0].transform);
		shop.itemNameText = Text("itemName", shop.transform);
		shop.itemDescriptionText = Text("itemDescription", shop.transform);
		// One lock overlay; the unlock price and the unlock text both hang under it, so hiding it
		// hides both.
		shop.lockedDisplay = new[] { Add("lockOverlay", shop.transform) };
		shop.unlockCostControl = CostControl("unlockPrice", shop.lockedDisplay[0].transform);
		shop.itemUnlockText = Text("itemUnlock", shop.lockedDisplay[0].transform);

		var tip = Add("tip", root).AddComponent<Tip>();
		tip.dragTip = Add("dragTip", tip.transform);
		tip.versusTip = Add("versusTip", tip.transform);
		tip.arcadeTip = Add("arcadeTip", tip.transform);
		tip.lastBallTip = Add("lastBallTip", tip.transform);
		// Every screen starts hidden until the main FSM enters a state that lists it.
		foreach (var screen in new[] { "title", "versusPrepare", "arcadePrepare", "lastBallPrepare", "creditShop", "status", "playStatus", "shop", "tip" })
			objects[screen].SetActive(false);
	}

	/// <summary>A game mode's control with its state machine; the states' actions are the FSM's part.</summary>
	private void BuildGame(string mode, Transform root, Transform playerAnchor)
	{
		var go = Add(mode, root);
		// Stays hidden until the main FSM enters the mode's state, whose screen list contains the
		// mode's own name.
		go.SetActive(false);
		var fsm = go.AddComponent<PlayMakerFSM>();
		// Both branches have the type GameControl, so the rest of this method and StartMatch
		// handle the last-ball control through that type.
		var game = mode == "lastBall" ? go.AddComponent<LastBallGameControl>() : go.AddComponent<GameControl>();
		game.fsm = fsm;
		game.playerAnchor = playerAnchor;
		if (mode == "versus")
		{
			// Only versus has a rival, placed at z −18.
			var rival = Add("rival", go.transform, new Vector3(0, 0, -18));
			rival.AddComponent<VersusRivalControl>().rivalAnchor = rival.transform;
		}
		// enter and next each send FINISHED from their own handler below, so SetState("enter")
		// passes straight through enter and next into throwingWait.
		fsm.AddTransition("enter", "FINISHED", "next");
		fsm.AddTransition("next", "FINISHED", "throwingWait");
		fsm.AddTransition("throwingWait", "TAP_SCREEN", "throwingStart");
		fsm.AddTransition("throwingStart", "THROW", "throw");
		fsm.AddTransition("throwingStart", "CANCEL", "throwingWait");
		fsm.AddTransition("throw", "NEXT", "throwEnd");
		fsm.AddTransition("throwEnd", "GAME_CONTINUE", "next");
		// GAME_END from any of the four playing states leads to the last-ball judge, then to
		// result and end.
		foreach (var state in new[] { "throwingWait", "throwingStart", "throw", "throwEnd" }) fsm.AddTransition(state, "GAME_END", "lastBallJudge");
		fsm.AddTransition("lastBallJudge", "LASTBALL_JUDGE", "result");
		fsm.AddTransition("result", "NEXT", "end");
		// Runs on every state entry; throwingWait and throwingStart have no case and do nothing
		// here.
		fsm.OnStateEnter += state =>
		{
			switch (state)
			{
				case "enter":
					game.PlacePlayer();
					game.ShowPlayerEnter();
					game.PlayerAnimInit();
					game.GameStart();
					// Sent after the start steps, so the move to next comes only once they are
					// done.
					fsm.SendEvent("FINISHED");
					break;
				case "next":
					game.SuperShotTest();
					game.PlayerPosInit();
					game.ThrowingEnable();
					fsm.SendEvent("FINISHED");
					break;
				case "throw":
					game.Throw();
					// The shoot clip's animation event.
					game.modelControl.ThrowBall();
					break;
				case "throwEnd":
					game.TestGameResult();
					break;
				case "lastBallJudge":
					game.ThrowingDisable();
					// Started by name, so the control needs a coroutine method of exactly this
					// name.
					game.StartCoroutine("WaitForLastBallJudgeCO");
					break;
				case "result":
					game.StartResultAnim();
					break;
				case "end":
					// The result screen (outside this code) pays the match's coins and saves.
					DataClass.Instance.userData.CoinNum += DataClass.Instance.gameData.CoinGainNum;
					DataClass.Instance.SaveUserData();
					break;
			}
		};
	}

	private void ShowScreens(string state)
	{
		// A state with no entry gets an empty list, which hides every listed screen.
		var show = screens.TryGetValue(state, out var list) ? list : new string[0];
		// The tips and messages belong to the match that opens them; any change of screen closes them.
		objects["tip"].SetActive(false);
		foreach (var name in messages) objects[name].SetActive(false);
		// Hides only screens missing from the new list, so a screen shared by both states stays on
		// rather than going off and on again: title to versusPrepare hides title, keeps status,
		// and shows versusPrepare and CameraControl.
		foreach (var pair in screens)
			foreach (var name in pair.Value)
				if (Array.IndexOf(show, name) < 0) objects[name].SetActive(false);
		foreach (var name in show) objects[name].SetActive(true);
		// Runs after the screens are switched on, since CameraControl is among every prepare
		// state's screens.
		if (state.EndsWith("Prepare")) CameraControl.Instance.Startup("prepare");
	}

	/// <summary>
	/// What the prepare screens do: a new match of the mode with its starting figure (versus: the round,
	/// arcade: the target score, last-ball: the balls), then the match's state machine and its tips.
	/// </summary>
	public GameControl StartMatch(string mode, int? figure)
	{
		// Entering the prepare state first runs its screens and the camera's prepare startup.
		mainFsm.SetState(mode + "Prepare");
		var data = DataClass.Instance;
		// A fresh GameData replaces the previous match's figures.
		var g = data.gameData = new GameData();
		g.oldExp = data.userData.ExpNum;
		// Only versus counts its time down; the others keep theirs above the idle check's 0.
		g.LeftTime = mode == "versus" ? 45 : 60;
		switch (mode)
		{
			case "versus":
				g.currentGameType = GameType.VersusGame;
				g.currentRound = figure ?? 0;
				break;
			case "arcade":
				g.currentGameType = GameType.ArcadeGame;
				// With no figure given: round 0, target 10, 3 balls. Any mode other than versus or
				// arcade falls to the last-ball case, and objects[mode] below then throws for a
				// name that has no mode object.
				g.TargetScore = figure ?? 10;
				break;
			default:
				g.currentGameType = GameType.LastBallGame;
				g.LeftBall = figure ?? 3;
				break;
		}
		// Switching to the mode state shows the mode object and playStatus and hides the prepare
		// screens. tip is switched on only after this, because ShowScreens turns tip off on every
		// state change.
		mainFsm.SetState(mode);
		var game = objects[mode].GetComponent<GameControl>();
		// Entering enter runs straight on to throwingWait, as wired in BuildGame.
		game.fsm.SetState("enter");
		objects["tip"].SetActive(true);
		return game;
	}
}
