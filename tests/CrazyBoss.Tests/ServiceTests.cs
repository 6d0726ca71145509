// Jobs 15, 16 and 22: the game server's login and house ads, banner ads, Game Center.
using System;
using System.Net;
using UnityEngine;
using Xunit;

public class ServiceTests : Play {
	[Fact]
	public void theGameLogsInKeepsItsIdAndShowsTheHouseAdAfterAGameAsItsFrequencyAllows() {
		// The server runs on a fresh port and the proxy is pointed at it, so the launch's login
		// reaches GameServer.
		int port = freePort();
		HttpListener server = GameServer.start(port);
		Environment.SetEnvironmentVariable("http_proxy", "http://localhost:" + port);
		// With this frequency, moving the last show time back two minutes later is enough for the
		// ad to show again.
		GameServer.myFrequency = 1;
		try {
			launch();
			Host.runFrame();
			ApplicationLogin login = game.myApplicationLogin;
			// The id is written to prefs at login and must survive a quit and relaunch on the same
			// prefs file.
			string id = PlayerPrefs.GetString("KEY_SPALS_ID");
			Assert.NotEqual(string.Empty, id);
			Assert.Equal(GameServer.myLink, login.myHouseAdsLinkURL);
			Assert.True(login.myImageLoad);
			Assert.Equal(400, login.myImageTexture.width);
			Assert.Equal(300, login.myImageTexture.height);

			// Quitting and launching again keeps myPrefs, as a second start of the game would.
			Host.sendApplicationQuit();
			launch();
			Host.runFrame();
			login = game.myApplicationLogin;
			Assert.Equal(id, PlayerPrefs.GetString("KEY_SPALS_ID"));
			Commands.tap(450, 480);
			// No ad is drawn on the main menu itself; it appears only after a game ends.
			Assert.False(drawn("Texture2D"));

			playAndQuit();
			Assert.True(drawn("Texture2D"));
			// Showing the ad stores its time in prefs.
			Assert.NotEqual("0", PlayerPrefs.GetString("KEY_LAST_HOUSE_ADS_TIME", "0"));
			Commands.tap("btnHouseAdsClose");
			Assert.False(login.myShowAds);
			Assert.False(drawn("Texture2D"));

			// A second game straight away is too soon for another ad.
			playAndQuit();
			Assert.False(drawn("Texture2D"));

			login.myLastShowAdsTime = login.myLastShowAdsTime.AddMinutes(-2);
			playAndQuit();
			Assert.True(drawn("Texture2D"));
			// Tapping the ad image reports its link and closes the ad.
			Commands.tap(320, 900);
			Assert.True(reported("url http://" + GameServer.myLink));
			Assert.False(login.myShowAds);
		} finally {
			// Stopped in finally so a failed assertion still frees the port.
			server.Stop();
		}
	}

	[Fact]
	public void withoutTheServerTheGameRunsOnWithNoAd() {
		// The constructor's proxy port has no server, so login fails and the game must carry on
		// without an id or image.
		toMainMenu();
		Assert.Equal(string.Empty, PlayerPrefs.GetString("KEY_SPALS_ID"));
		Assert.False(game.myApplicationLogin.myImageLoad);
		playAndQuit();
		Assert.Equal(Game.MENU_STATE_MAIN_MENU, game.myMenuState);
		Assert.False(drawn("Texture2D"));
		Assert.DoesNotContain(Host.myReports, r => r.StartsWith("error"));
	}

	[Fact]
	public void theBannerShowsOnTheMainGameAndEndMenusHidesOnTheOthersAndRefreshes() {
		launch();
		Assert.True(reported("banner created"));
		Assert.False(AdMobAndroid.myShown);
		Commands.tap(450, 480);
		Assert.True(AdMobAndroid.myShown);
		// Each menu hides the banner, and leaving it shows the banner again; the level menu is
		// left by btnHomeStyle, the shops by btnGameOverQuitStyle.
		foreach (string button in new string[] { "btnStartStyle", "btnShopStyle", "btnCharShop" }) {
			Commands.tap(button);
			Assert.False(AdMobAndroid.myShown, button);
			Commands.tap(button == "btnStartStyle" ? "btnHomeStyle" : "btnGameOverQuitStyle");
			Assert.True(AdMobAndroid.myShown, button);
		}
		Commands.tap("btnShopStyle");
		Commands.tap("btnBankStyle");
		Assert.False(AdMobAndroid.myShown);
		Commands.tap("btnGameOverQuitStyle");

		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		Assert.False(AdMobAndroid.myShown);
		// The tutorial, and help opened from pause, both hide the banner until skipped.
		Commands.tap("btnTutorialSkipStyle");
		Assert.True(AdMobAndroid.myShown);
		Commands.wait(4);
		Commands.tap("btnPauseStyle");
		Commands.tap("btnHelpStyle");
		Assert.False(AdMobAndroid.myShown);
		Commands.tap("btnTutorialSkipStyle");
		Assert.True(AdMobAndroid.myShown);

		clearReports();
		// Thirty seconds of play gives exactly one refresh.
		Commands.wait(30);
		Assert.Single(Host.myReports.FindAll(r => r == "banner refreshed"));
	}

	[Fact]
	public void gameCenterSignsInAndHearsGoldDistanceAndStars() {
		launch();
		Assert.True(reported("gamecenter sign-in"));
		user.myCoin = 77;
		user.myTotalDistance = 88;
		// Saving reports the total gold and total distance as scores.
		user.saveData();
		Assert.True(reported("gamecenter score 77 crazybosstotalgold") && reported("gamecenter score 88 crazybosstotaldistance"));
		// Stars are summed over levels: 3 + 2 = 5.
		user.updateClearLevel(1, 3);
		user.updateClearLevel(2, 2);
		Assert.True(reported("gamecenter score 5 crazybosstotalstar"));
		clearReports();
		// A worse result for level 1 reports no new star total, so the best star count is kept.
		user.updateClearLevel(1, 2);
		Assert.False(Host.myReports.Exists(r => r.EndsWith("crazybosstotalstar")));
	}

	/// <summary>
	/// One run, paused and quit, then two frames to settle back on the main menu.
	/// </summary>
	private void playAndQuit() {
		startRunAgain();
		Commands.tap("btnPauseStyle");
		Commands.tap("btnQuitStyle");
		Host.runFrames(2);
	}
}
