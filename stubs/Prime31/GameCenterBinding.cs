// Stand-in for the Prime31 Game Center plug-in: sign-in and scores are reported to the host.
using UnityEngine;

public static class GameCenterBinding {
	public static bool isGameCenterAvailable() { return true; }
	public static void authenticateLocalPlayer() { Host.report("gamecenter sign-in"); }
	public static void reportScore(long score, string leaderboardId) { Host.report("gamecenter score " + score + " " + leaderboardId); }
}
