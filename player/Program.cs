// The start: loads level 0 and runs the typed commands, printing what the game reports as it happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The invariant culture makes the game's own number formatting and parsing use a dot,
		// whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Everything the game reports through Host goes straight to the console.
		Host.myOutput = Console.WriteLine;
		Levels.setup("PlayerPrefs.txt");
		Host.loadLevel(0);
		// One frame runs before the first command is read.
		Host.runFrame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Repeated spaces collapse, and a blank or all-space line is skipped without an echo.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") {
				break;
			}
			if (!Commands.run(words)) {
				Console.WriteLine("commands: tap X Y | tap NAME | swipe left|right|up | wait SECONDS | screen | state | pause | resume | quit");
			}
		}
		// Reached both on quit and when input ends.
		Host.sendApplicationQuit();
	}
}

public static class Commands {
	/// <summary>
	/// Checks the forms in order and returns false when none matches, so Main prints the usage.
	/// "tap 100 200" taps a point. "tap 5" has two words, so it looks for a button named "5". "tap
	/// 10 abc" fails the number parse and, having three words, falls through to false.
	/// </summary>
	public static bool run(string[] words) {
		float x;
		float y;
		if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			tap(x, y);
		} else if (words[0] == "tap" && words.Length == 2) {
			if (!tap(words[1])) {
				Console.WriteLine("no button " + words[1] + " on the screen");
			}
		} else if (words[0] == "swipe" && words.Length == 2 && (words[1] == "left" || words[1] == "right" || words[1] == "up")) {
			swipe(words[1]);
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			wait(x);
		} else if (words[0] == "screen") {
			Console.Write(screen());
		} else if (words[0] == "state") {
			Console.WriteLine(state());
		} else if (words[0] == "pause" || words[0] == "resume") {
			// Sends the pause or resume signal, then runs one frame so the game can react before
			// the next command.
			Host.sendApplicationPause(words[0] == "pause");
			Host.runFrame();
		} else {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Presses, holds for one frame, releases, then runs two frames. The held frame lets the game
	/// see the press before the release. y counts from the top, since Input.mousePosition flips it
	/// against the 960-pixel screen height.
	/// </summary>
	public static void tap(float x, float y) {
		Host.pressMouse(x, y);
		Host.runFrame();
		Host.releaseMouse(x, y);
		Host.runFrames(2);
	}

	public static bool tap(string name) {
		// Searches from the last drawn entry back, so the latest button drawn with that name wins.
		// The tap lands at its centre: a rect at 100,200 sized 200x80 is tapped at 200,240.
		for (int i = Host.myDrawn.Count - 1; i >= 0; i--) {
			Drawn d = Host.myDrawn[i];
			if (d.myKind == "button" && d.myName == name) {
				tap(d.myRect.x + d.myRect.width / 2, d.myRect.y + d.myRect.height / 2);
				return true;
			}
		}
		return false;
	}

	public static void swipe(string direction) {
		// All swipes start at 320,480, the centre of the 640x960 screen, and end 200 pixels away:
		// left at 120,480, right at 520,480, up at 320,280.
		float x = direction == "left" ? 120 : (direction == "right" ? 520 : 320);
		float y = direction == "up" ? 280 : 480;
		Host.pressMouse(320, 480);
		Host.runFrame();
		Host.moveMouse(x, y);
		Host.runFrame();
		Host.releaseMouse(x, y);
		Host.runFrames(2);
	}

	/// <summary>
	/// Frames run at 30 a second, so 1.5 seconds is 45 frames and 0.01 seconds rounds to 0 frames.
	/// </summary>
	public static void wait(float seconds) { Host.runFrames((int)Math.Round(seconds * 30)); }

	/// <summary>
	/// Lists every drawn entry. Then, in level 1 with a live runner, it lists the obstacles and
	/// items not yet hit that lie 0 to 20 units ahead in z, nearest first, each as distance, lane
	/// and name.
	/// </summary>
	public static string screen() {
		StringBuilder sb = new StringBuilder();
		foreach (Drawn d in Host.myDrawn) {
			sb.Append(d).Append('\n');
		}
		GameObject go = GameObject.Find("Game");
		Game g = go ? go.GetComponent<Game>() : null;
		if (Application.loadedLevel == 1 && g && g.myMainChar) {
			float z = g.myMainChar.transform.position.z;
			List<Item> ahead = new List<Item>();
			foreach (ObjectBaseManager manager in new ObjectBaseManager[] { g.myObstacleManager, g.myItemManager }) {
				// Only the first myItemCount slots of each manager's array are read.
				for (int i = 0; i < manager.myItemCount; i++) {
					Item item = manager.myItemArray[i];
					float dz = item.myGameObject.transform.position.z - z;
					if (!item.myCollided && dz >= 0 && dz <= 20) {
						ahead.Add(item);
					}
				}
			}
			ahead.Sort((a, b) => a.myGameObject.transform.position.z.CompareTo(b.myGameObject.transform.position.z));
			foreach (Item item in ahead) {
				Vector3 p = item.myGameObject.transform.position;
				sb.Append(string.Format(CultureInfo.InvariantCulture, "ahead {0:0.0} {1} {2}\n", p.z - z, lane(p.x), item.myGameObject.name));
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// x below -0.2 is left, above 0.2 is right, anything else is center: -0.5 gives left, 0.1
	/// gives center.
	/// </summary>
	static string lane(float x) { return x < -0.2f ? "left" : (x > 0.2f ? "right" : "center"); }

	/// <summary>
	/// Without a Game object only the level is reported. Without a runner the distance shows 0 and
	/// getDistanceMoved is not called.
	/// </summary>
	public static string state() {
		GameObject go = GameObject.Find("Game");
		if (!go) {
			return "level " + Application.loadedLevel + " (no game)";
		}
		Game g = go.GetComponent<Game>();
		string runner = "runner none";
		if (g.myMainChar) {
			Vector3 p = g.myMainChar.transform.position;
			runner = string.Format(CultureInfo.InvariantCulture, "z {0:0.0} y {1:0.00} lane {2} anim {3}", p.z, p.y, lane(p.x), g.myMainChar.myCurrAnim);
		}
		return string.Format(CultureInfo.InvariantCulture, "level {0} menu {1} state {2} mode {3} number {4} hp {5}/{6} coins {7} time {8:0.0} distance {9} {10}",
			Application.loadedLevel, g.myMenuState, g.myGameState, g.myGameMode, g.myLevel, g.myHP, g.myUser.myMaxHP, g.myUser.myCoin, g.myTimeLeft,
			g.myMainChar ? g.getDistanceMoved() : 0, runner);
	}
}
