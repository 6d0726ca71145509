// Jobs 1, 2, 3, 4, 11 and 20, run as the player runs them.
using UnityEngine;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void launchShowsTheLogoPlaysTheIntroAndATapOpensTheMainMenu() {
		launch();
		// Five seconds lets the intro animations and sounds play out.
		Commands.wait(5);
		Assert.True(drawn("imageLogo") && drawn("btnTap"));
		Assert.True(reported("sound myTitleMusic01"));
		Assert.True(reported("anim IntroBoss open") && reported("sound myDoorOpenSound"));
		Assert.True(reported("anim IntroMainChar work"));
		Assert.True(reported("banner created"));

		// This tap leaves the logo screen for the main menu.
		Commands.tap(450, 480);
		foreach (string button in new string[] { "btnStartStyle", "btnSurvivalStyle", "btnShopStyle", "btnCharShop", "btnMoreGameStyle" }) {
			Assert.True(drawn(button), button);
		}
		Assert.Equal(Game.MENU_STATE_MAIN_MENU, game.myMenuState);
	}

	[Fact]
	public void mainMenuButtonsOpenWhatTheyName() {
		toMainMenu();
		Assert.True(Commands.tap("btnStartStyle"));
		Assert.Equal(Game.MENU_STATE_LEVEL_MENU, game.myMenuState);
		Assert.True(Commands.tap("btnHomeStyle"));
		Assert.True(Commands.tap("btnShopStyle"));
		Assert.Equal(Game.MENU_STATE_ITEM_SHOP_MENU, game.myMenuState);
		Assert.True(Commands.tap("btnGameOverQuitStyle"));
		Assert.True(Commands.tap("btnCharShop"));
		Assert.Equal(Game.MENU_STATE_CHAR_SHOP_MENU, game.myMenuState);
		Assert.True(Commands.tap("btnGameOverQuitStyle"));
		Assert.True(Commands.tap("btnMoreGameStyle"));
		// More Games opens a web view whose query carries the package, the platform and the
		// language.
		Assert.True(reported("webview http://apps.example/app/apps.php?pn=com.example.crazyboss&os=android&l=English"));

		// Survival skips the level menu and loads scene 1 straight into survival mode.
		Assert.True(Commands.tap("btnSurvivalStyle"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(Game.GAME_MODE_SURVIVAL, game.myGameMode);
	}

	[Fact]
	public void levelSelectPagesLocksStarsAndLoadsTheChosenLevel() {
		toMainMenu();
		// Three stars recorded for level 1 should draw three star images.
		user.myLevelStar[0] = 3;
		Commands.tap("btnStartStyle");
		// Only stage 1 is open on fresh prefs, so one btnStage1Style is drawn while stage 5 shows
		// as locked.
		Assert.Single(Host.myDrawn.FindAll(d => d.myName == "btnStage1Style"));
		Assert.True(drawn("imageStageNumber[0]") && drawn("imageStageNumberLocked[4]"));
		Assert.Equal(3, Host.myDrawn.FindAll(d => d.myName == "imageStar").Count);

		// The page indicator stays at 232 on the first page, and five taps of next overshoot the
		// pages, so it stops at 367 on the last page showing level 20 locked.
		Commands.tap("btnPrevStyle");
		Assert.Equal(232, Host.myDrawn.Find(d => d.myName == "imagePageIndicator").myRect.x);
		for (int i = 0; i < 5; i++) {
			Commands.tap("btnNextStyle");
		}
		Assert.Equal(367, Host.myDrawn.Find(d => d.myName == "imagePageIndicator").myRect.x);
		Assert.True(drawn("imageStageNumberLocked[19]"));
		// Three taps of prev go from the last page back to the first, where stage 1 is.
		for (int i = 0; i < 3; i++) {
			Commands.tap("btnPrevStyle");
		}

		Commands.tap("btnStage1Style");
		Assert.True(reported("dialog Loading..."));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, game.myLevel);
		// The runner starts a level at z 30.
		Assert.Equal(30f, game.myMainChar.transform.position.z);
		Assert.NotNull(game.myFloorManager);
		Assert.NotNull(game.myObstacleManager);
	}

	[Fact]
	public void aRunCountsDownThenMovesBetweenThreeLanesAndJumps() {
		launch();
		user.myMaxHP = 4;
		user.setFirstGame(false);
		Commands.tap(450, 480);
		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		// setFirstGame(false) skips the tutorial, so the stage opens straight into the countdown.
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
		Assert.True(drawn("imageTimeNumber[3]"));
		// 3.2 seconds covers the countdown, after which play begins and the runner moves forward.
		Commands.wait(3.2f);
		Assert.True(reported("sound myCountDownSound") && reported("sound myStartSound"));
		Assert.Equal(Game.STATE_PLAY, game.myGameState);
		Commands.wait(0.5f);
		Assert.True(game.myMainChar.transform.position.z > 30f);
		Assert.True(game.myTimeLeft < 45f);

		MainChar runner = game.myMainChar;
		// The lanes sit at x -0.4, 0 and 0.4; a swipe past an outer lane leaves the runner where
		// it is, so a second left stays at -0.4 and three rights end at 0.4.
		Commands.swipe("left");
		Commands.wait(0.5f);
		Assert.Equal(-0.4f, runner.transform.position.x, 3);
		Commands.swipe("left");
		Commands.wait(0.5f);
		Assert.Equal(-0.4f, runner.transform.position.x, 3);
		Commands.swipe("right");
		Commands.swipe("right");
		Commands.swipe("right");
		Commands.wait(0.5f);
		Assert.Equal(0.4f, runner.transform.position.x, 3);

		Commands.swipe("up");
		Assert.True(reported("sound myJumpSound") && reported("anim MainChar jump"));
		// A jump lifts the runner, and within a second it lands back at y 0.
		Assert.True(runner.transform.position.y > 0);
		Commands.wait(1);
		Assert.Equal(0f, runner.transform.position.y);
	}

	[Fact]
	public void theTutorialShowsFivePagesOnceThenNeverAgain() {
		// Fresh prefs mean a first game, so stage 1 opens the tutorial.
		startLevel(1);
		Assert.Equal(Game.STATE_TUTORIAL, game.myGameState);
		// Pages 1 to 4 each have a next button, and page 5 has the start button instead.
		for (int page = 1; page < 5; page++) {
			Assert.True(drawn("imageTutorial0" + page + "a"), "page " + page);
			Commands.tap("btnTutorialNextStyle");
		}
		Assert.True(drawn("imageTutorial05a"));
		Commands.tap("btnTutorialStartStyle");
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
		Assert.False(user.myFirstGame);

		// Relaunching on the same prefs skips the tutorial, so the cleared first-game flag must
		// have been saved.
		launch();
		Commands.tap(450, 480);
		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
	}

	[Fact]
	public void aJapaneseSystemDrawsTheJapaneseTutorial() {
		launch();
		// The language is set after launch but before the stage opens, which is when the tutorial
		// images are chosen.
		Host.myLanguage = SystemLanguage.Japanese;
		Commands.tap(450, 480);
		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		Assert.True(drawn("imageTutorial01a_jp"));
		Commands.tap("btnTutorialSkipStyle");
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
	}
}
