/*
 * Builds a Session, which builds the scene, then feeds each line of standard input to Session.Run
 * until input ends, and saves the player data once at the end. Session turns words into actions:
 * messages to showing objects, show and hide, starting a match, a mouse press or release followed
 * by one frame, frame stepping at 60 per second, simulated ball contacts, and a printout of state.
 * A failing command prints its error, and the loop goes on with the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game's scene and reads typed commands, one a line, from standard input. The saved player
/// data lives in the file that GAME_SAVE names (default playerprefs.json in the current folder).
/// </summary>
public static class Program
{
	public static void Main()
	{
		PlayerPrefs.path = Environment.GetEnvironmentVariable("GAME_SAVE") ?? "playerprefs.json";
		var session = new Session();
		Console.WriteLine("Scene ready. Commands: send, show, hide, match, touch, release, wait, contact, print.");
		string line;
		while ((line = Console.ReadLine()) != null) session.Run(line);
		// Saved once, after standard input closes.
		PlayerPrefs.Save();
	}
}

/// <summary>The typed commands: each does what a button, an FSM action, the finger or the physics engine would.</summary>
public class Session
{
	/// <summary>What `print` lists as showing, when it is.</summary>
	private static readonly string[] shownNames = { "title", "versusPrepare", "arcadePrepare", "lastBallPrepare", "shop", "creditShop",
		"status", "playStatus", "tip", "dragTip", "versusTip", "arcadeTip", "lastBallTip", "energyUpMessage", "levelUp", "winMessage",
		"loseMessage", "lose", "recordMessage", "recordFMessage", "enterCam", "lockOverlay", "buy", "use", "free", "connected",
		"notConnected", "connecting", "rank", "freeBucks" };

	public readonly GameScene scene = new GameScene();

	public void Run(string line)
	{
		// Splitting on spaces with empty entries removed turns "send  shop   X" into three words;
		// a blank line or one starting with # is skipped without an echo.
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Any exception from a command, including a missing word (index out of range) or a bad
		// number, is printed, and the next line still runs.
		try
		{
			Console.WriteLine("> " + line.Trim());
			Do(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot do that: " + e.Message);
		}
	}

	private void Do(string[] w)
	{
		switch (w[0])
		{
			case "send":
				var target = Find(w[1]);
				// Messages go only to objects active in the hierarchy, so a hidden screen, or a
				// child of one, is refused.
				if (!target.activeInHierarchy) throw new Exception(w[1] + " is not showing");
				target.SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null);
				break;
			case "show":
			case "hide":
				Find(w[1]).SetActive(w[0] == "show");
				break;
			case "match":
				// The mode is typed in lowercase; lastball is mapped to the scene's lastBall.
				if (!new[] { "versus", "arcade", "lastball" }.Contains(w[1])) throw new Exception("the modes are versus, arcade and lastball");
				scene.StartMatch(w[1] == "lastball" ? "lastBall" : w[1], w.Length > 2 ? int.Parse(w[2]) : (int?)null);
				break;
			case "touch":
			case "release":
				// Invariant culture makes 1.5 parse the same in every locale; one frame then runs
				// so the press or release takes effect.
				Input.SetMouse(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)), w[0] == "touch");
				HostLoop.Step();
				break;
			case "wait":
				Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "contact":
				Contact(w[1]);
				break;
			case "print":
				Print();
				break;
			default:
				throw new Exception("unknown command " + w[0]);
		}
	}

	/// <summary>Runs frames of 1/60 s for that long.</summary>
	public static void Wait(float seconds)
	{
		// The frame count is seconds × 60, rounded: wait 0.5 runs 30 frames, wait 0.01 runs one
		// (0.6 rounds up), and wait 0.005 runs none.
		for (var i = 0; i < Mathf.RoundToInt(seconds * 60); i++) HostLoop.Step();
	}

	/// <summary>The last thrown ball meets the trigger or collider tagged so, as the physics engine reports it.</summary>
	public static void Contact(string tag)
	{
		var ball = DataClass.Instance.gameData.lastBall;
		// Only a ball that is still active counts as in flight.
		if (ball == null || !ball.gameObject.activeInHierarchy) throw new Exception("no ball is in flight");
		var other = GameObject.FindGameObjectWithTag(tag);
		if (other == null) throw new Exception("nothing is tagged " + tag);
		var collider = other.GetComponent<Collider>();
		// Triggers (GoalTop, GoalBottom) get OnTriggerEnter with the collider; solid parts
		// (GoalRing, Board, Floor) get OnCollisionEnter with a Collision built around it.
		if (collider.isTrigger) ball.SendMessage("OnTriggerEnter", collider);
		else ball.SendMessage("OnCollisionEnter", new Collision(collider));
	}

	private static object Argument(string word)
	{
		// int is tried first: 3 becomes an int, 2.5 a float (exponents such as 1e3 too), and
		// anything else stays a string.
		if (int.TryParse(word, out var i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
		return word;
	}

	private GameObject Find(string name)
	{
		// Scene objects take precedence; only after that are the direct children of uiAnchor
		// searched, not their descendants.
		if (scene.objects.TryGetValue(name, out var found)) return found;
		foreach (Transform dialog in scene.uiAnchor)
			if (dialog.name == name) return dialog.gameObject;
		throw new Exception("no object named " + name);
	}

	private void Print()
	{
		var data = DataClass.Instance;
		var g = data.gameData;
		var u = data.userData;
		var game = data.gameControl;
		Console.WriteLine("main: " + scene.mainFsm.ActiveStateName + (game != null && game.isActiveAndEnabled ? " | " + game.name + ": " + game.fsm.ActiveStateName : ""));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"score {0} target {1} combo {2} fever {3:0.###} feverMode {4} rivalFever {5:0.###} superShot {6} fatigue {7:0.#} time {8:0.#} balls {9} difficulty {10:0.##} throws {11} goals {12}",
			g.CurrentScore, g.TargetScore, g.Combo, g.FeverGauge, (int)g.isFeverMode, (float)g.rivalFever, g.SuperShotPhase, g.CurrentFatigue,
			g.LeftTime, g.LeftBall, (float)g.difficulty, (int)g.throwBall, (int)g.goalBall));
		Console.WriteLine("match coins +" + g.CoinGainNum + " -" + g.CoinConsumeNum + " | player coins " + u.CoinNum + " bucks " + u.BucksNum
			+ " level " + u.LevelNum + " exp " + u.ExpNum);
		Console.WriteLine("equipped: " + u.ballSerial + " " + u.uniformSerial + " " + u.modelSerial + " " + u.courtSerial
			+ " | unlocked: " + string.Join(",", u.unlockedList) + " | bought: " + string.Join(",", u.purchasedItem));
		Console.WriteLine("record: throws " + (int)u.gameRecord.throwNum + " goals " + (int)u.gameRecord.goalNum + " clean " + (int)u.gameRecord.cleanGoalNum
			+ " | camera: " + (MainFsm.eventCamControlObj != null ? MainFsm.eventCamControlObj.name : Camera.main != null ? "main"
			: UnityEngine.Object.FindObjectOfType<CameraAttachPost>() != null ? "postCam" : "none"));
		// Names from shownNames that are active, followed by every child of uiAnchor, whether
		// active or not.
		var showing = shownNames.Where(n => scene.objects[n].activeInHierarchy).ToList();
		foreach (Transform dialog in scene.uiAnchor) showing.Add(dialog.name);
		Console.WriteLine("showing: " + string.Join(", ", showing));
		var texts = new List<string>();
		foreach (var root in new[] { "status", "playStatus", "shop" }.Select(n => scene.objects[n].transform).Concat(scene.uiAnchor.Cast<Transform>()))
			Texts(root, texts);
		Console.WriteLine("texts: " + string.Join(" | ", texts));
	}

	private static void Texts(Transform t, List<string> texts)
	{
		// An inactive object ends the walk for its whole subtree.
		if (!t.gameObject.activeInHierarchy) return;
		var text = t.GetComponent<Text>();
		if (text != null) texts.Add(t.name + "=" + text.text);
		var image = t.GetComponent<Image>();
		// Images report their fill amount; a half-filled gauge shows as 0.5.
		if (image != null) texts.Add(t.name + "=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		foreach (Transform child in t) Texts(child, texts);
	}
}
