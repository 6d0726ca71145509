/*
 * Draws the stage-select page with immediate-mode GUI while the menu state is the level menu. The
 * page has five stage rows, a page indicator, prev and next page buttons and a home button. myPage
 * chooses which block of PAGE_LEVEL_COUNT levels the rows show; Start sets it from the user's
 * cleared level and the prev and next buttons change it. Each row is either a locked image or a
 * button that calls startGame with the row's level, stops the music, shows a progress dialog and
 * starts startLoad(1). drawLevel then paints the row's label, number image and, in normal mode,
 * its stars.
 */
using UnityEngine;

public class UILevelMenu : MyGameObject {
	/// <summary>
	/// Zero-based index of the page being shown. Row k (0 to 4) on page p stands for level k + 1 +
	/// PAGE_LEVEL_COUNT * p.
	/// </summary>
	public int myPage = 0;
	
	/// <summary>
	/// The 1-based level of the last row pressed. It is written just before startGame is called.
	/// </summary>
	public int mySelLevel = 1;
	// Use this for initialization
	private void Awake() {
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		
		// Opens on the page holding the user's last cleared level. With PAGE_LEVEL_COUNT 5, a
		// myClearLevel of 7 gives 6 / 5 = 1, the second page. A myClearLevel of 0 gives -1 / 5,
		// which C# truncates to 0.
		myPage = (myGame.myUser.myClearLevel - 1) / LevelRes.PAGE_LEVEL_COUNT;
	}
	
	private void OnGUI() {
		if(myGame.myMenuState != Game.MENU_STATE_LEVEL_MENU) {
			return;
		}
		
		GUI.depth = GlobalRes.UI_LEVEL_MENU_Z;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.imageShopBG);
		
		// The arcade title appears only in normal mode; no title image is drawn in survival mode.
		if(myGame.myGameMode == Game.GAME_MODE_NORMAL) { // Arcade
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(72, 24, 492, 78)), myGame.imageArcade);
		}
		
		bool locked = true; // Locked條件 : 未破關 或 無限模式 此關Star沒有全拿(3顆)
		
		// Row k unlocks once myClearLevel reaches the 0-based index of its level. So level N opens
		// when at least N - 1 levels are cleared, and the first level opens from a clear count of
		// 0. In survival mode the level must also hold at least 3 stars.
		if(myGame.myUser.myClearLevel < 0 + LevelRes.PAGE_LEVEL_COUNT * myPage
		   || (myGame.myGameMode == Game.GAME_MODE_SURVIVAL && myGame.myUser.myLevelStar[0 + LevelRes.PAGE_LEVEL_COUNT * myPage] < 3)) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(0, 140, 640, 100)), myGame.imageStageLocked);
		}
		else {
			// After the load starts, the method returns at once, so the rest of the page is not
			// drawn or handled in that event.
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(0, 140, 640, 100)), "", myGame.btnStage1Style)) {
				mySelLevel = 1 + LevelRes.PAGE_LEVEL_COUNT * myPage;
				myGame.startGame(mySelLevel);
				myGame.mySoundManager.stopMusic();
				myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
				
				EtceteraAndroid.showProgressDialog("", "Loading...");
				myGame.myLoadingLevel = true;
				StartCoroutine(startLoad(1));
				return;
			}
			// This line is reached only when the row is unlocked and was not pressed this event,
			// and it tells drawLevel to use the unlocked images.
			locked = false;
		} // end of else
		
		// drawLevel runs after the button, so its label, number and stars are painted over the
		// button's face.
		drawLevel(1 + LevelRes.PAGE_LEVEL_COUNT * myPage, 0, 140, locked);
		
		// -------------------------------------------------
		locked = true;
		
		// Each row repeats the same pattern, one level further on and 120 units lower: y 140, 260,
		// 380, 500 and 620.
		if(myGame.myUser.myClearLevel < 1 + LevelRes.PAGE_LEVEL_COUNT * myPage
		   || (myGame.myGameMode == Game.GAME_MODE_SURVIVAL && myGame.myUser.myLevelStar[1 + LevelRes.PAGE_LEVEL_COUNT * myPage] < 3)) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(0, 260, 640, 100)), myGame.imageStageLocked);
		}
		else {
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(0, 260, 640, 100)), "", myGame.btnStage1Style)) {
				if(myGame.myUser.myClearLevel >= 1 + LevelRes.PAGE_LEVEL_COUNT * myPage) {
					mySelLevel = 2 + LevelRes.PAGE_LEVEL_COUNT * myPage;
					myGame.startGame(mySelLevel);
					myGame.mySoundManager.stopMusic();
					myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
					
					EtceteraAndroid.showProgressDialog("", "Loading...");
					myGame.myLoadingLevel = true;
					StartCoroutine(startLoad(1));
					return;
				}
			}
			locked = false;
		} // end of else
		
		drawLevel(2 + LevelRes.PAGE_LEVEL_COUNT * myPage, 0, 260, locked);
		
		// -------------------------------------------------
		locked = true;
		
		if(myGame.myUser.myClearLevel < 2 + LevelRes.PAGE_LEVEL_COUNT * myPage
		   || (myGame.myGameMode == Game.GAME_MODE_SURVIVAL && myGame.myUser.myLevelStar[2 + LevelRes.PAGE_LEVEL_COUNT * myPage] < 3)) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(0, 380, 640, 100)), myGame.imageStageLocked);
		}
		else {
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(0, 380, 640, 100)), "", myGame.btnStage1Style)) {
				if(myGame.myUser.myClearLevel >= 2 + LevelRes.PAGE_LEVEL_COUNT * myPage) {
					mySelLevel = 3 + LevelRes.PAGE_LEVEL_COUNT * myPage;
					myGame.startGame(mySelLevel);
					myGame.mySoundManager.stopMusic();
					myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
					
					EtceteraAndroid.showProgressDialog("", "Loading...");
					myGame.myLoadingLevel = true;
					StartCoroutine(startLoad(1));
					return;
				}
			}
			locked = false;
		} // end of else
		
		drawLevel(3 + LevelRes.PAGE_LEVEL_COUNT * myPage, 0, 380, locked);
		
		// -------------------------------------------------
		locked = true;
		
		if(myGame.myUser.myClearLevel < 3 + LevelRes.PAGE_LEVEL_COUNT * myPage
		   || (myGame.myGameMode == Game.GAME_MODE_SURVIVAL && myGame.myUser.myLevelStar[3 + LevelRes.PAGE_LEVEL_COUNT * myPage] < 3)) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(0, 500, 640, 100)), myGame.imageStageLocked);
		}
		else {
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(0, 500, 640, 100)), "", myGame.btnStage1Style)) {
				if(myGame.myUser.myClearLevel >= 3 + LevelRes.PAGE_LEVEL_COUNT * myPage) {
					mySelLevel = 4 + LevelRes.PAGE_LEVEL_COUNT * myPage;
					myGame.startGame(mySelLevel);
					myGame.mySoundManager.stopMusic();
					myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
					
					EtceteraAndroid.showProgressDialog("", "Loading...");
					myGame.myLoadingLevel = true;
					StartCoroutine(startLoad(1));
					return;
				}
			}
			locked = false;
		} // end of else
		
		drawLevel(4 + LevelRes.PAGE_LEVEL_COUNT * myPage, 0, 500, locked);
		
		// -------------------------------------------------
		locked = true;
		
		if(myGame.myUser.myClearLevel < 4 + LevelRes.PAGE_LEVEL_COUNT * myPage
		   || (myGame.myGameMode == Game.GAME_MODE_SURVIVAL && myGame.myUser.myLevelStar[4 + LevelRes.PAGE_LEVEL_COUNT * myPage] < 3)) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(0, 620, 640, 100)), myGame.imageStageLocked);
		}
		else {
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(0, 620, 640, 100)), "", myGame.btnStage1Style)) {
				if(myGame.myUser.myClearLevel >= 4 + LevelRes.PAGE_LEVEL_COUNT * myPage) {
					mySelLevel = 5 + LevelRes.PAGE_LEVEL_COUNT * myPage;
					myGame.startGame(mySelLevel);
					myGame.mySoundManager.stopMusic();
					myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
					
					EtceteraAndroid.showProgressDialog("", "Loading...");
					myGame.myLoadingLevel = true;
					StartCoroutine(startLoad(1));
					return;
				}
			}
			locked = false;
		} // end of else
		
		drawLevel(5 + LevelRes.PAGE_LEVEL_COUNT * myPage, 0, 620, locked);
		
		// The indicator is drawn after all five rows, so it is only reached in events where no row
		// button was pressed.
		drawPageIndicator();
		
		// Home only changes the menu state and plays a sound; it does not show a dialog or start a
		// load the way the stage buttons do.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(262, 818, 116, 116)), "", myGame.btnHomeStyle)) {
			myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
		}
		
		// Prev stops at page 0, so pressing it on the first page does nothing.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 818, 116, 116)), "", myGame.btnPrevStyle)) {
			if(myPage > 0) {
				myPage--;
			}
			
		}
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(500, 818, 116, 116)), "", myGame.btnNextStyle)) {
			// The page count uses integer division, and Next stops at the last page index,
			// pageCount - 1.
			int pageCount = LevelRes.LEVEL_COUNT / LevelRes.PAGE_LEVEL_COUNT;
			if(myPage < pageCount - 1) {
				myPage++;
			}
		}
	}
	
	private void drawPageIndicator() {
		int pageCount = LevelRes.LEVEL_COUNT / LevelRes.PAGE_LEVEL_COUNT;
		// Indicator dots are 40 wide with 5-unit gaps and are centred in the 640-wide layout. With
		// 4 pages the total is 160 + 15 = 175, so the first dot starts at (640 - 175) / 2 = 232
		// and the dots sit at 232, 277, 322 and 367.
		int indicatorTotalW = 40 * pageCount + 5 * (pageCount - 1);
		
		int startX = (640 - indicatorTotalW) / 2;
		for(int i = 0; i < pageCount; i++) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX, 740, 40, 40)), myGame.imagePageIndicatorBG);
			startX += 45;
		}
		
		// 目前所在page
		startX = (640 - indicatorTotalW) / 2;
		// The highlight is drawn over the background dot for the current page, 45 units per page
		// from the same starting x.
		startX += myPage * 45;
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX, 740, 40, 40)), myGame.imagePageIndicator);
	}
	
	/// <summary>
	/// Draws the stored survival distance for stage myPage + 1 using one image per digit from
	/// imageCoinNumber, not a cropped strip. There are six fixed slots 22 units apart ending at
	/// 495. Leading digits below the number's size are skipped, but each digit keeps its slot, so
	/// the number stays right-aligned.
	/// </summary>
	private void drawTotalBest() {
		int totalDistanceMoved = myGame.myUser.getSurvivalStageDistance(myPage + 1);
		
		if(totalDistanceMoved >= 100000) {
			int i100000 = (totalDistanceMoved / 100000) % 10;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(385, 885, 33, 32)), myGame.imageCoinNumber[i100000]);
		}
		if(totalDistanceMoved >= 10000) {
			int i10000 = (totalDistanceMoved / 10000) % 10;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(407, 885, 33, 32)), myGame.imageCoinNumber[i10000]);
		}
		if(totalDistanceMoved >= 1000) {
			int i1000 = (totalDistanceMoved / 1000) % 10;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(429, 885, 33, 32)), myGame.imageCoinNumber[i1000]);
		}
		if(totalDistanceMoved >= 100) {
			int i100 = (totalDistanceMoved / 100) % 10;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(451, 885, 33, 32)), myGame.imageCoinNumber[i100]);
		}
		if(totalDistanceMoved >= 10) {
			int i10 = (totalDistanceMoved / 10) % 10;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(473, 885, 33, 32)), myGame.imageCoinNumber[i10]);
		}
		
		int i1 = totalDistanceMoved % 10;
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(495, 885, 33, 32)), myGame.imageCoinNumber[i1]);
	}
	
	/// <summary>
	/// Paints one row's images for a 1-based level at a layout offset. locked only switches between
	/// the locked and normal label and number textures. Stars are drawn in normal mode whether or
	/// not the row is locked.
	/// </summary>
	private void drawLevel(int level, int startX, int startY, bool locked) {
		if(locked) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageTextLocked);
		}
		else {
			// The level's position within its page, 0 to 4, picks one of five label textures. Any
			// other remainder draws no label.
			if((level - 1) % LevelRes.PAGE_LEVEL_COUNT == 0) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageText1);
			}
			else if((level - 1) % LevelRes.PAGE_LEVEL_COUNT == 1) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageText2);
			}
			else if((level - 1) % LevelRes.PAGE_LEVEL_COUNT == 2) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageText3);
			}
			else if((level - 1) % LevelRes.PAGE_LEVEL_COUNT == 3) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageText4);
			}
			else if((level - 1) % LevelRes.PAGE_LEVEL_COUNT == 4) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 310, startY + 30, 150, 40)), myGame.imageStageText5);
			}
		}
		
		if(locked) {
			// The number images are indexed from 0, so level 1 uses entry 0.
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 460, startY + 12, 88, 74)), myGame.imageStageNumberLocked[level - 1]);
		}
		else {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 460, startY + 12, 88, 74)), myGame.imageStageNumber[level - 1]);
		}
		
		// Star
		if(myGame.myGameMode == Game.GAME_MODE_NORMAL) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 30, startY + 30, 40, 38)), myGame.imageStarBG);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 80, startY + 30, 40, 38)), myGame.imageStarBG);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 130, startY + 30, 40, 38)), myGame.imageStarBG);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 180, startY + 30, 40, 38)), myGame.imageStarBG);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 230, startY + 30, 40, 38)), myGame.imageStarBG);
			
			// Five empty star slots 50 units apart are drawn first. Then filled stars are drawn
			// over them up to the level's stored star count, so a count of 2 fills the slots at
			// +30 and +80.
			if(myGame.myUser.myLevelStar[level - 1] >= 1) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 30, startY + 30, 40, 38)), myGame.imageStar);
			}
			if(myGame.myUser.myLevelStar[level - 1] >= 2) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 80, startY + 30, 40, 38)), myGame.imageStar);
			}
			if(myGame.myUser.myLevelStar[level - 1] >= 3) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 130, startY + 30, 40, 38)), myGame.imageStar);
			}
			if(myGame.myUser.myLevelStar[level - 1] >= 4) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 180, startY + 30, 40, 38)), myGame.imageStar);
			}
			if(myGame.myUser.myLevelStar[level - 1] >= 5) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX + 230, startY + 30, 40, 38)), myGame.imageStar);
			}
		}
	}
}
