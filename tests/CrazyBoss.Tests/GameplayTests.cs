// Jobs 4 to 9 and 19: a run, items and power-ups, obstacles, level clear, game over, survival, sound.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : Play {
	[Fact]
	public void theCorridorIsLaidAheadAndClearedBehindWhileTheCameraAndHudFollow() {
		startRun("btnStartStyle", 4);
		Commands.wait(3);
		float z = game.myMainChar.transform.position.z;
		foreach (ObjectBaseManager manager in new ObjectBaseManager[] { game.myFloorManager, game.myLeftWallManager, game.myRightWallManager, game.myLeftDecorationManager, game.myRightDecorationManager }) {
			bool ahead = false;
			for (int i = 0; i < manager.myItemCount; i++) {
				Vector3 p = manager.myItemArray[i].myGameObject.transform.position;
				Assert.True(z - p.z <= manager.myOutViewRange + 0.5f, manager.name + " " + p);
				ahead |= p.z > z + manager.myRange / 2;
			}
			Assert.True(ahead, manager.name);
		}
		Assert.True(game.myObstacleManager.myItemCount + game.myItemManager.myItemCount > 0);
		Assert.Equal(z - GlobalRes.CAMERA_BEHIND, GameObject.Find("Main Camera").transform.position.z, 2);
		Assert.True(drawn("imageTimeWindow") && drawn("imageHeart") && drawn("imageTime") && drawn("imageDistanceBar"));

		DecorationManager right = game.myRightDecorationManager;
		float shift = game.myCurrShiftLineDistance = right.myNextZ;
		Commands.wait(2);
		Assert.Equal(30, right.myItemCount + right.myCachedCountArray.Sum());
		Assert.Contains(right.myItemArray, item => item != null && Mathf.Abs(item.myGameObject.transform.position.z - shift - 2) < 0.01f);
	}

	[Fact]
	public void withButtonControlHalvesOfTheScreenMoveAndTheJumpButtonJumps() {
		startRun("btnStartStyle", 4);
		user.myControlMethod = User.CONTROL_BUTTON;
		Commands.tap(500, 300);
		Commands.wait(0.3f);
		Assert.Equal(0.4f, game.myMainChar.transform.position.x, 3);
		Commands.tap(100, 300);
		Commands.wait(0.3f);
		Assert.Equal(0f, game.myMainChar.transform.position.x, 3);
		Assert.True(Commands.tap("btnJumpStyle"));
		Assert.True(game.myMainChar.transform.position.y > 0);
	}

	[Fact]
	public void coinsGemsCakesAndClocksAddTheirValues() {
		startRun("btnStartStyle", 3);
		placeItem(ItemManager.TYPE_MONEY, 3, 1);
		Commands.wait(0.4f);
		Assert.Equal(10, user.myCoin);
		Assert.True(reported("sound myGetCoinSound"));

		game.myHP = 1;
		placeItem(ItemManager.TYPE_HEALTH, 3, 1);
		Commands.wait(0.4f);
		Assert.Equal(3, game.myHP);
		Assert.True(reported("sound myGetHealthSound"));

		float time = game.myTimeLeft;
		placeItem(ItemManager.TYPE_TIME, 2, 1);
		Commands.wait(0.4f);
		Assert.Equal(time + 3 - 0.4f, game.myTimeLeft, 1);
		Assert.True(reported("sound myGetTimeSound"));
	}

	[Fact]
	public void shoesSpeedUpForTheirSecondsThenTheEffectEnds() {
		startRun("btnStartStyle", 4);
		placeItem(ItemManager.TYPE_SPEED, 1, 1);
		Commands.wait(0.4f);
		Assert.Equal(4.5f * 1.25f, game.myMoveSpeed, 3);
		Assert.True(reported("sound mySpeedSound"));
		Assert.Equal(ItemManager.TYPE_SPEED, game.myItemType);
		clearAhead();
		Commands.wait(5);
		Assert.Equal(4.5f, game.myMoveSpeed, 3);
		Assert.Equal(0, game.myItemType);
		Assert.True(reported("sound myEffectCountDownSound") && reported("sound stopped mySpeedSound"));
	}

	[Fact]
	public void theHatMakesAHitHarmlessAndTheMagnetPullsCoinsIn() {
		launch();
		user.myItemLevel[1] = 1;
		startRunAgain();
		placeItem(ItemManager.TYPE_INVINCIBLE, 1, 1);
		Commands.wait(0.4f);
		Item chair = placeObstacle(ObstacleManager.TYPE_OBSTACLE_CHAIR, 1);
		Commands.wait(0.4f);
		Assert.Equal(2, game.myHP);
		Assert.True(chair.myFadeFlag);

		placeItem(ItemManager.TYPE_COIN_MAGNET, 1, 1);
		Commands.wait(0.4f);
		Assert.Equal(ItemManager.TYPE_COIN_MAGNET, game.myItemType);
		game.myItemManager.addItem(ItemManager.TYPE_MONEY, 1, 1, 0, 1, new Vector3(0.4f, 0, runnerAt(3).z));
		Commands.wait(0.5f);
		Assert.Equal(1, user.myCoin);
	}

	[Fact]
	public void theBombClearsObstaclesInItsRadiusAndTheCoinBombLeavesGems() {
		launch();
		user.myItemLevel[3] = 1;
		user.myItemLevel[4] = 3;
		startRunAgain();
		Item box = placeObstacle(ObstacleManager.TYPE_OBSTACLE_BOX, 14);
		Item guy = placeObstacle(ObstacleManager.TYPE_OBSTACLE_GUY, 4);
		Item far = placeObstacle(ObstacleManager.TYPE_OBSTACLE_LADY, 18);
		placeItem(ItemManager.TYPE_BOMB, 3, 1);
		Commands.wait(0.3f);
		Assert.True(reported("sound myUseBombSound"));
		Assert.True(box.myCollided && box.myFadeFlag && box.myGameObject.rigidbody.myLastForce.y > 0);
		Assert.True(guy.myCollided && guy.myFadeFlag);
		Assert.False(far.myCollided);
		Commands.wait(2);
		Assert.DoesNotContain(box, game.myObstacleManager.myItemArray);
		Assert.Contains(far, game.myObstacleManager.myItemArray);
		Assert.Equal(2, game.myHP);

		clearAhead();
		Vector3 at = placeObstacle(ObstacleManager.TYPE_OBSTACLE_DRAWER, 4).myGameObject.transform.position;
		placeItem(ItemManager.TYPE_COIN_BOMB, 1, 1);
		Commands.wait(0.3f);
		Assert.True(reported("sound myUseCoinBombSound"));
		Item gem = game.myItemManager.myItemArray[0];
		Assert.Equal(ItemManager.TYPE_DIAMOND, gem.myType);
		Assert.Equal(at.z, gem.myGameObject.transform.position.z, 3);
		int coins = user.myCoin;
		Commands.wait(1);
		Assert.Equal(coins + 20, user.myCoin);
		Assert.True(reported("sound myGetGemSound"));
	}

	[Fact]
	public void aHitCostsAHeartAndAtNoHeartsTheRunnerFallsAndTheGameIsOver() {
		startRun("btnStartStyle", 2);
		Item lady = placeObstacle(ObstacleManager.TYPE_OBSTACLE_LADY, 1);
		Commands.wait(0.4f);
		Assert.Equal(1, game.myHP);
		Assert.True(reported("sound myHitSound") && reported("sound myHitFemaleSound") && reported("anim MainChar hit"));
		Assert.Equal(ObstacleManager.ANIM_FALL_BACK, lady.myAnim.myClip);

		Commands.wait(1);
		Item bin = placeObstacle(ObstacleManager.TYPE_OBSTACLE_BIN, 1);
		Commands.wait(1);
		Assert.True(bin.myGameObject.rigidbody.myLastForce.z > 0);
		Assert.Equal(0, game.myHP);
		Assert.True(reported("anim MainChar fall01") && reported("sound myFallSound"));
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
		Assert.Equal(Game.MENU_STATE_GAMEOVER_MENU, game.myMenuState);
		Assert.True(drawn("imageGameOver") && drawn("btnRetry"));
	}

	[Fact]
	public void reachingTheLobbyDoorClearsTheLevelWithStarsAndBonusAndOpensTheNext() {
		startRun("btnStartStyle", 4);
		game.myMainChar.transform.position = new Vector3(0, 0, GlobalRes.CHAR_START_POS + 196);
		game.myTimeLeft = 20;
		Commands.wait(1.5f);
		Assert.Equal("Take 001", game.myFloorManager.myItemLobbyDoor.myAnim.myClip);
		Assert.Equal(Game.STATE_LEVEL_CLEAR, game.myGameState);
		Assert.True(reported("anim MainChar win01") && reported("sound myWinSound"));
		Assert.True(drawn("imageYouMadeIt") && drawn("btnNextStageStyle"));
		Assert.Equal(LevelRes.getLevelStar(1, game.myTimeLeft), game.myLevelStar);
		Assert.Equal(5, Host.myDrawn.FindAll(d => d.myName == "imageClearStarBG").Count);
		Assert.Equal(LevelRes.LEVEL_END_COIN[0], user.myCoin);
		Assert.Equal(1, user.myClearLevel);
		Commands.wait(2);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLEAR_LEVEL"));
		Assert.Equal(game.myLevelStar, PlayerPrefs.GetInt("KEY_LEVEL_STAR0"));

		Commands.tap("btnNextStageStyle");
		Host.runFrames(2);
		Assert.Equal(2, game.myLevel);
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
		Assert.Equal(80f, game.myTimeLeft);
	}

	[Fact]
	public void timeRunningOutEndsTheGameAndItsMenuRetriesQuitsOrShops() {
		startRun("btnStartStyle", 4);
		game.myTimeLeft = 0.1f;
		Commands.wait(0.3f);
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
		Assert.True(reported("anim MainChar timeout01"));
		Commands.tap("btnRetry");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(Game.STATE_COUNT_DOWN, game.myGameState);
		Assert.Equal(45f, game.myTimeLeft);

		game.myTimeLeft = 0.1f;
		Commands.wait(3.5f);
		Commands.tap("btnGameOverShopStyle");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Single(Host.myScene.FindAll(go => go.name == "StoreKitManager"));
		Host.runFrames(2);
		Assert.Equal(Game.MENU_STATE_ITEM_SHOP_MENU, game.myMenuState);
		Assert.True(drawn("imageShopTitle"));
	}

	[Fact]
	public void survivalHasNoClockSpeedsUpAndKeepsTheBestDistance() {
		startRun("btnSurvivalStyle", 1);
		Assert.Equal(Game.GAME_MODE_SURVIVAL, game.myGameMode);
		Assert.False(drawn("imageTime"));
		Assert.True(drawn("imageDistanceNumber") && drawn("imageDistanceWindow"));
		float time = game.myTimeLeft;
		game.myMainChar.transform.position = new Vector3(0, 0, GlobalRes.CHAR_START_POS + 250);
		clearAhead();
		Commands.wait(0.5f);
		Assert.Equal(time, game.myTimeLeft);
		Assert.True(game.mySpeedDistModifier > 1f);

		clearAhead();
		placeObstacle(ObstacleManager.TYPE_OBSTACLE_CHAIR, 1);
		Commands.wait(0.5f);
		Assert.Equal(Game.MENU_STATE_LEVEL_COMPLETED_MENU, game.myMenuState);
		int distance = game.getDistanceMoved();
		Assert.Equal(distance, user.myLevelDistance[0]);
		Assert.True(user.myNewRecord);
		Assert.True(drawn("imageNewRecord") && drawn("imageCurrRecord") && drawn("imageBestRecord"));
		Assert.True(reported("gamecenter score " + distance + " crazybosssurvivalstage0001"));

		Commands.tap("btnRetry");
		Commands.wait(3.2f);
		clearAhead();
		placeObstacle(ObstacleManager.TYPE_OBSTACLE_CHAIR, 1);
		Commands.wait(0.5f);
		Assert.False(user.myNewRecord);
		Assert.Equal(distance, user.myLevelDistance[0]);
		Assert.False(drawn("imageNewRecord"));
		Commands.tap("btnGameOverQuitStyle");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void withSoundOffNoEffectOrMusicPlays() {
		launch();
		user.setSound(2);
		clearReports();
		startRunAgain();
		placeItem(ItemManager.TYPE_MONEY, 1, 1);
		Commands.wait(0.4f);
		Commands.swipe("up");
		Commands.wait(1);
		Assert.Equal(1, user.myCoin);
		Assert.Equal("", string.Join(",", Host.myReports.FindAll(r => r.StartsWith("sound") && !r.StartsWith("sound stopped"))));
	}
}
