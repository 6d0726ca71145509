// Jobs 10, 12, 13, 14, 17 and 18: pause menu, item shop, character shop, coin packs, background, saved progress.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void thePauseMenuStopsTheRunSwitchesSettingsShowsHelpAndResumesRestartsOrQuits() {
		startRun("btnStartStyle", 4);
		Commands.tap("btnPauseStyle");
		Assert.Equal(Game.MENU_STATE_PAUSE_MENU, game.myMenuState);
		Assert.True(reported("banner shown") && Host.myReports.Exists(r => r.StartsWith("sound paused myGameMusic")));
		float z = game.myMainChar.transform.position.z;
		Commands.wait(1);
		Assert.Equal(z, game.myMainChar.transform.position.z);

		Commands.tap("btnControlFlick");
		Assert.Equal(User.CONTROL_BUTTON, PlayerPrefs.GetInt("KEY_CONTROL_METHOD"));
		Commands.tap("btnOnStyle");
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_SOUND"));
		Assert.True(drawn("btnControlTap") && drawn("btnOffStyle"));

		Commands.tap("btnHelpStyle");
		Assert.True(drawn("imageTutorial01a"));
		Commands.tap("btnTutorialSkipStyle");
		Assert.True(drawn("btnResumeStyle"));
		Commands.tap("btnHelpStyle");
		for (int i = 0; i < 4; i++) {
			Commands.tap("btnTutorialNextStyle");
		}
		Commands.tap("btnTutorialStartStyle");
		Assert.False(game.myPauseFlag);
		Commands.wait(0.5f);
		Assert.True(game.myMainChar.transform.position.z > z);

		Commands.tap("btnPauseStyle");
		Commands.tap("btnResumeStyle");
		Assert.False(game.myPauseFlag);
		Assert.Equal(Game.MENU_STATE_NONE, game.myMenuState);

		Commands.tap("btnPauseStyle");
		Commands.tap("btnRestartStyle");
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
		Assert.Equal(GlobalRes.CHAR_START_POS, game.myMainChar.transform.position.z);

		Commands.wait(4);
		Commands.tap("btnPauseStyle");
		Commands.tap("btnQuitStyle");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(Game.MENU_STATE_MAIN_MENU, game.myMenuState);
	}

	[Fact]
	public void theItemShopDescribesUpgradesOrRefusesAndUpgradesChangeTheGame() {
		toMainMenu();
		user.myCoin = 6000;
		user.myItemLevel[2] = 3;
		Commands.tap("btnShopStyle");
		Assert.True(drawn("imagePriceMax"));
		Commands.tap("btnMag03Style");
		Assert.False(drawn("btnUpgradeStyle"));
		Commands.tap("btnCloseButton");

		Commands.tap("btnHat01Style");
		Assert.Contains(Host.myDrawn, d => d.myKind == "label" && d.myText == LocalizationManager.getItemDesc(ItemManager.TYPE_INVINCIBLE, 0));
		Commands.tap("btnUpgradeStyle");
		Assert.Equal(1, user.myItemLevel[1]);
		Assert.Equal(5000, user.myCoin);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_ITEM_LEVEL1"));
		Assert.True(reported("sound myUpgradeSound"));

		Commands.tap("btnHeart01Style");
		Commands.tap("btnUpgradeStyle");
		Assert.Equal(2, user.myMaxHP);
		Assert.Equal(0, user.myCoin);

		clearReports();
		Commands.tap("btnShoe01Style");
		Commands.tap("btnUpgradeStyle");
		Assert.Equal(1, user.myItemLevel[0]);
		Assert.True(reported("sound myButtonSound"));
		Commands.tap("btnBankStyle");
		Assert.Equal(Game.MENU_STATE_IAP_MENU, game.myMenuState);
		Commands.tap("btnGameOverQuitStyle");

		user.setFirstGame(false);
		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		Assert.Equal(2, game.myItemManager.myCachedCountArray[game.myItemManager.itemTypeToCachedIndex(ItemManager.TYPE_INVINCIBLE, 1)]);
		Assert.Equal(2, game.myHP);
	}

	[Fact]
	public void theCharacterShopBrowsesBuysOrRefusesAndEquipsForTheNextGame() {
		toMainMenu();
		GameObject body = (GameObject)Resources.Load("MainChar/MainChar2");
		Host.newPrefab("body2").transform.parent = body.transform;
		user.myCoin = 13000;
		Commands.tap("btnCharShop");
		Commands.tap("btnBody");
		Assert.True(drawn("btnEquip"));
		Commands.swipe("right");
		Assert.Equal(0, ((UICharShopMenu)GameObject.Find("UICharShopMenu").GetComponent("UICharShopMenu")).myCurrCharPartIndex);
		Commands.tap("btnNextStyle");
		Commands.wait(1);
		Commands.tap("btnBuy");
		Assert.Equal(3000, user.myCoin);
		Assert.Equal(1, user.myCurrMainChar);
		Commands.swipe("left");
		Commands.wait(1);
		Commands.tap("btnBuy");
		Assert.Equal(3000, user.myCoin);
		Assert.False(user.hasCharPart(GlobalRes.BODY_TYPE, 2));
		for (int i = 0; i < 4; i++) {
			Commands.swipe("left");
			Commands.wait(1);
		}
		Assert.Equal(GlobalRes.MAIN_CHAR_COUNT, ((UICharShopMenu)GameObject.Find("UICharShopMenu").GetComponent("UICharShopMenu")).myCurrCharPartIndex);
		Commands.tap("btnCloseButton");

		Commands.tap("btnHead");
		Commands.swipe("left");
		Commands.wait(1);
		Commands.tap("btnBuy");
		Assert.Equal(0, user.myCoin);
		Assert.Equal(1, user.myCurrMainCharHeadItem);
		Commands.tap("btnCloseButton");
		Commands.tap("btnGameOverQuitStyle");

		user.setFirstGame(false);
		Commands.tap("btnStartStyle");
		Commands.tap("btnStage1Style");
		Transform runner = game.myMainChar.transform;
		Transform head = null;
		foreach (Transform child in runner) {
			if (child.gameObject.name == "Bip001 Head") {
				head = child;
			}
		}
		Assert.Contains(runner.Cast<Transform>(), t => t.gameObject.name == "body2");
		Assert.Contains(head.Cast<Transform>(), t => t.gameObject.name == "XmasHat01(Clone)");
	}

	[Fact]
	public void aCoinPackAsksBillingWhichLeavesItUnpaidUnlessATestCompletesIt() {
		toMainMenu();
		Commands.tap("btnShopStyle");
		Commands.tap("btnBankStyle");
		Commands.tap("btnIAPStyle03");
		Host.runFrame();
		Assert.True(reported("billing init") && reported("dialog Loading..."));
		Assert.True(reported("billing purchase crazybossnewitem0003: not paid") && reported("dialog hidden"));
		Assert.Equal(0, user.myCoin);
		Assert.Equal("crazybossnewitem0003", ((InGamePurchase)GameObject.Find("InGamePurchase").GetComponent("InGamePurchase")).myProductID);

		IABAndroid.completePurchaseForTest("crazybossnewitem0003");
		Assert.Equal(InGamePurchase.myProductPara[2], user.myCoin);
		Assert.Equal(InGamePurchase.myProductPara[2], PlayerPrefs.GetInt("KEY_COIN"));

		Commands.tap("btnPrevStyle");
		Assert.Equal(Game.MENU_STATE_ITEM_SHOP_MENU, game.myMenuState);
		Commands.tap("btnBankStyle");
		Commands.tap("btnGameOverQuitStyle");
		Assert.Equal(Game.MENU_STATE_MAIN_MENU, game.myMenuState);
	}

	[Fact]
	public void goingToTheBackgroundPausesTheRunOrHoldsTheCountdownAndComingBackLogsInAgain() {
		startRun("btnStartStyle", 4);
		Host.sendApplicationPause(true);
		Host.runFrame();
		Assert.True(game.myPauseFlag);
		Assert.Equal(Game.MENU_STATE_PAUSE_MENU, game.myMenuState);
		Assert.True(Host.myReports.Exists(r => r.StartsWith("sound paused myGameMusic")));
		clearReports();
		Host.sendApplicationPause(false);
		Assert.True(reported("log resume") && reported("log UserID="));

		Commands.tap("btnRestartStyle");
		float count = game.myCountDownTime;
		Host.sendApplicationPause(true);
		Commands.wait(1);
		Assert.Equal(count, game.myCountDownTime);
		Host.sendApplicationPause(false);
		Commands.wait(1);
		Assert.True(game.myCountDownTime < count);

		Host.sendApplicationQuit();
		Assert.True(reported("billing stopped"));
	}

	[Fact]
	public void progressSurvivesARestart() {
		launch();
		user.myCoin = 1234;
		user.myClearLevel = 3;
		user.myLevelStar[2] = 4;
		user.myLevelDistance[0] = 321;
		user.myItemLevel[4] = 2;
		user.myMainChar[1] = 1;
		user.myCurrMainChar = 2;
		user.myMainCharHeadItem[0] = 1;
		user.myCurrMainCharHeadItem = 1;
		user.changeControl(User.CONTROL_BUTTON);
		user.setSound(2);
		user.setFirstGame(false);
		user.saveData();

		launch();
		Assert.Equal(1234, user.myCoin);
		Assert.Equal(3, user.myClearLevel);
		Assert.Equal(4, user.myLevelStar[2]);
		Assert.Equal(321, user.myLevelDistance[0]);
		Assert.Equal(2, user.myItemLevel[4]);
		Assert.Equal(1, user.myMainChar[1]);
		Assert.Equal(2, user.myCurrMainChar);
		Assert.Equal(1, user.myCurrMainCharHeadItem);
		Assert.Equal(User.CONTROL_BUTTON, user.myControlMethod);
		Assert.Equal(2, user.mySound);
		Assert.False(user.myFirstGame);
	}
}
