// Test helper: starts the game as the player does (level 0, then frames and taps) on a fresh PlayerPrefs file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable {
	protected string myPrefs = Path.Combine(Path.GetTempPath(), "crazyboss-" + Guid.NewGuid() + ".txt");

	public Play() {
		// Points http_proxy at a port that was free when checked, so the game's network requests
		// reach no server; ServiceTests replaces this with a running GameServer where a test needs
		// one.
		Environment.SetEnvironmentVariable("http_proxy", "http://localhost:" + freePort());
		// A fixed seed of 7 makes the game's random choices repeat from run to run.
		GlobalRes.m_rand = new System.Random(7);
	}

	public void Dispose() { File.Delete(myPrefs); }

	/// <summary>
	/// Looked up on each use so it follows whichever scene Host loaded last; a Game kept from
	/// before a launch or level load would be stale.
	/// </summary>
	protected Game game { get { return GameObject.Find("Game").GetComponent<Game>(); } }
	protected User user { get { return game.myUser; } }

	protected void launch() {
		// These static flags outlive a test, so they are reset before level 0 loads; otherwise
		// banner, dialog, game-start and intro state would carry over into the next launch.
		AdMobAndroid.myCreated = false;
		EtceteraAndroid.myDialogShown = false;
		UIMainMenu.myStartedGame = false;
		IntroBoss.myOpenAnimTime = 0;
		Levels.setup(myPrefs);
		Host.loadLevel(0);
		Host.runFrame();
	}

	protected void toMainMenu() {
		launch();
		Commands.tap(450, 480);
	}

	protected void startLevel(int level) {
		toMainMenu();
		Commands.tap("btnStartStyle");
		Host.runFrame();
		// For any level above 1, the levels before it are marked cleared.
		if (level > 1) {
			user.myClearLevel = level - 1;
		}
		((UILevelMenu)GameObject.Find("UILevelMenu").GetComponent("UILevelMenu")).myPage = (level - 1) / 5;
		Host.runFrame();
		Drawn stage = null;
		foreach (Drawn d in Host.myDrawn) {
			// Rows sit 120 apart starting at 140, so level 7 is the stage button at y 140 + 120 *
			// (6 % 5) = 260.
			if (d.myName == "btnStage1Style" && d.myRect.y == 140 + 120 * ((level - 1) % 5)) {
				stage = d;
			}
		}
		// Tapping 10 in from the corner lands inside the button; if no button matched, stage is
		// null and this throws.
		Commands.tap(stage.myRect.x + 10, stage.myRect.y + 10);
		Host.runFrames(2);
	}

	// a run past the tutorial and the countdown, with the given hearts, nothing near the runner
	protected void startRun(string button, int hearts) {
		launch();
		startRun(button, hearts, false);
	}

	// the same, for a game already launched
	protected void startRunAgain() { startRun("btnStartStyle", 2, false); }

	/// <summary>
	/// The bool only separates this overload from the public one with the same first two
	/// parameters.
	/// </summary>
	private void startRun(string button, int hearts, bool unused) {
		user.setFirstGame(false);
		user.myMaxHP = hearts;
		Commands.tap(450, 480);
		Commands.tap(button);
		if (button == "btnStartStyle") {
			Commands.tap("btnStage1Style");
		}
		// Long enough to pass the countdown, which ends within 3.2 seconds of tapping the stage.
		Commands.wait(4.7f);
		clearAhead();
	}

	/// <summary>
	/// Always deletes index 0 until the count is zero, emptying both managers.
	/// </summary>
	protected void clearAhead() {
		while (game.myItemManager.myItemCount > 0) {
			game.myItemManager.delItem(0);
		}
		while (game.myObstacleManager.myItemCount > 0) {
			game.myObstacleManager.delItem(0);
		}
	}

	/// <summary>
	/// Ground height in the runner's current lane, ahead units further along z.
	/// </summary>
	protected Vector3 runnerAt(float ahead) {
		Vector3 p = game.myMainChar.transform.position;
		return new Vector3(p.x, 0, p.z + ahead);
	}

	protected void placeItem(int type, int subType, float ahead) {
		game.myItemManager.addItem(type, subType, GlobalRes.getItemPara1(type, subType), GlobalRes.getItemPara2(type, subType), 1, runnerAt(ahead));
	}

	protected Item placeObstacle(int type, float ahead) {
		ObstacleManager manager = game.myObstacleManager;
		// The cached obstacle is indexed by its type minus TYPE_OBSTACLE_START, and is put into
		// play before it is moved in front of the runner.
		Item item = manager.getCachedItem(type - ObstacleManager.TYPE_OBSTACLE_START);
		manager.putItemToArray(item);
		item.myGameObject.transform.position = runnerAt(ahead);
		return item;
	}

	protected bool reported(string line) { return Host.myReports.Contains(line); }
	protected bool drawn(string name) { return Host.myDrawn.Exists(d => d.myName == name); }

	protected void clearReports() { Host.myReports.Clear(); }

	/// <summary>
	/// Port 0 lets the system choose a free port; the listener is stopped so the caller can use
	/// that port.
	/// </summary>
	protected static int freePort() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
