/*
 * Draws the end-of-level screen with Unity's immediate-mode GUI whenever the shared game's menu
 * state is the level-completed one. In normal mode it shows the time left, the stars earned and
 * the level's coin bonus, plus a Next Stage button. In other modes it shows a retry button, the
 * current and best distances, and a new-record banner. Numbers are drawn one digit at a time by
 * cropping a strip texture. Each button disables the component, updates the game and menu state,
 * saves the user's data, plays a sound, shows a progress dialog and starts the startLoad
 * coroutine.
 */
using UnityEngine;

public class UILevelClearMenu : MyGameObject {
	// Use this for initialization
	private void Awake() {
		// Every widget here uses a fixed Rect, so turning off useGUILayout lets Unity skip the
		// GUILayout pass before each OnGUI call.
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		// Unity only calls OnGUI on enabled behaviours, so this screen stays invisible until other
		// code sets enabled back to true.
		enabled = false;
	}
	
	private void OnGUI() {
		// The component can be enabled while the menu state is still different, so the state is
		// checked every GUI event and nothing is drawn until the states match.
		if(myGame.myMenuState != Game.MENU_STATE_LEVEL_COMPLETED_MENU) {
			return;
		}
		
		// In IMGUI a lower depth draws on top, so this constant decides whether the screen covers
		// other OnGUI components or sits under them.
		GUI.depth = GlobalRes.UI_LEVEL_CLEAR_Z;
		
		// The background is stretched to the real screen size, while every other rect is given in
		// layout coordinates and passed through scaleByPhone.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.imageCircleBG);
		
		if(myGame.myGameMode == Game.GAME_MODE_NORMAL) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(18, 150, 604, 104)), myGame.imageYouMadeIt);
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(140, 292, 180, 26)), myGame.imageTimeLeft);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(140, 350, 116, 26)), myGame.imageBonus);
			
			drawTime();
			drawStar();
			drawBonus();
			
			// The && short-circuits, so on the last level the button is neither drawn nor
			// clickable, and only the quit button is left.
			if(myGame.myLevel < LevelRes.LEVEL_COUNT
			   && GUI.Button(GlobalRes.scaleByPhone(new Rect(56, 540, 528, 88)), "", myGame.btnNextStageStyle)) {
				// Disabling first stops OnGUI from running again while the load starts. The return
				// below keeps the quit button from also being drawn and handled in the same event.
				enabled = false;
				myGame.nextLevel();
				myGame.setMenuState(Game.MENU_STATE_NONE);
				myGame.myUser.saveData();
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				
				EtceteraAndroid.showProgressDialog("", "Loading...");
				myGame.myLoadingLevel = true;
				// Next and Retry both hand 1 to startLoad, while the quit button hands 0.
				StartCoroutine(startLoad(1));
				
				return;
			}
		}
		else {
			// Retry sits at x 84, left of the shared quit button at x 262 on the same row.
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(84, 720, 116, 116)), "", myGame.btnRetry)) {
				enabled = false;
				myGame.retryGame();
				myGame.setMenuState(Game.MENU_STATE_NONE);
				myGame.myUser.saveData();
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				
				EtceteraAndroid.showProgressDialog("", "Loading...");
				myGame.myLoadingLevel = true;
				StartCoroutine(startLoad(1));
				
				return;
			}
			
			// myNewRecord chooses between the "made it" banner and the game-over banner, and below
			// it also decides whether the new-record image is drawn.
			if(myGame.myUser.myNewRecord) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(18, 150, 604, 104)), myGame.imageYouMadeIt);
			}
			else {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(18, 142, 604, 116)), myGame.imageGameOver);
			}
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(57, 300, 222, 73)), myGame.imageCurrRecord);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(57, 420, 244, 32)), myGame.imageBestRecord);
			if(myGame.myUser.myNewRecord) {
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(57, 490, 526, 152)), myGame.imageNewRecord);
			}
			
			drawCurrDistance();
			drawBestDistance();
		}
		
		// This button is drawn in both modes. Unlike the others, it stops the music, sends the
		// menu state to the main menu and sets myNeedShowAds on the login object after the load
		// starts.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(262, 720, 116, 116)), "", myGame.btnGameOverQuitStyle)) {
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
			myGame.myUser.saveData();
			myGame.mySoundManager.stopMusic();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			
			EtceteraAndroid.showProgressDialog("", "Loading...");
			myGame.myLoadingLevel = true;
			StartCoroutine(startLoad(0));
			
			myGame.myApplicationLogin.myNeedShowAds = true;
		}
	}
	
	private void drawTime() {
		Rect rect;
		
		// Ceil rounds the remaining seconds up, so 12.3 shows as 13 and a fraction of a second
		// never shows as 0.
		int totalTimeLeft = (int)Mathf.Ceil(myGame.myTimeLeft);
		
		// All three digits are always drawn, with leading zeros, at x 360, 410 and 460. For
		// example, 125 gives 1, 2 and 5, and 7 gives 0, 0 and 7. Digit d crops the strip from u =
		// (180 + 60d)/780 with width 60/780, so digit 1 starts at 240/780.
		int i100 = totalTimeLeft / 100;
		rect = new Rect();
		rect.Set(360, 270, 60, 62);
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageTime, new Rect((180 + 60 * i100) / 780f, 0, 60f / 780f, 1));
		
		int i10 = (totalTimeLeft / 10) % 10;
		rect = new Rect();
		rect.Set(410, 270, 60, 62);
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageTime, new Rect((180 + 60 * i10) / 780f, 0, 60f / 780f, 1));
		
		int i1 = totalTimeLeft % 10;
		rect = new Rect();
		rect.Set(460, 270, 60, 62);
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageTime, new Rect((180 + 60 * i1) / 780f, 0, 60f / 780f, 1));
	}
	
	/// <summary>
	/// Five empty star slots are drawn first, 94 units apart. Then a filled star is drawn over each
	/// slot up to myLevelStar, so a value of 3 fills the first three.
	/// </summary>
	private void drawStar() {
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(96, 426, 76, 76)), myGame.imageClearStarBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(190, 426, 76, 76)), myGame.imageClearStarBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(284, 426, 76, 76)), myGame.imageClearStarBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(378, 426, 76, 76)), myGame.imageClearStarBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(472, 426, 76, 76)), myGame.imageClearStarBG);
		
		if(myGame.myLevelStar >= 1) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(96, 426, 76, 76)), myGame.imageClearStar);
		}
		if(myGame.myLevelStar >= 2) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(190, 426, 76, 76)), myGame.imageClearStar);
		}
		if(myGame.myLevelStar >= 3) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(284, 426, 76, 76)), myGame.imageClearStar);
		}
		if(myGame.myLevelStar >= 4) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(378, 426, 76, 76)), myGame.imageClearStar);
		}
		if(myGame.myLevelStar >= 5) {
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(472, 426, 76, 76)), myGame.imageClearStar);
		}
	}
	
	private void drawBonus() {
		Rect rect;
		
		int x = 360;
		int y = 335;
		
		// Levels are 1-based, so the level's coin table is read at myLevel - 1.
		int totalBonus = LevelRes.LEVEL_END_COIN[myGame.myLevel - 1];
		
		// Leading digits are skipped, and x moves right by 50 only after a digit is drawn, so the
		// number is left-aligned at 360. For example, 250 puts 2 at 360, 5 at 410 and 0 at 460.
		if(totalBonus >= 1000) {
			int i1000 = (totalBonus / 1000) % 10;
			rect = new Rect();
			rect.Set(x, y, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i1000) / 780f, 0, 60f / 780f, 1));
			
			x += 50;
		}
		
		if(totalBonus >= 100) {
			int i100 = (totalBonus / 100) % 10;
			rect = new Rect();
			rect.Set(x, y, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i100) / 780f, 0, 60f / 780f, 1));
			
			x += 50;
		}
		
		if(totalBonus >= 10) {
			int i10 = (totalBonus / 10) % 10;
			rect = new Rect();
			rect.Set(x, y, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i10) / 780f, 0, 60f / 780f, 1));
			
			x += 50;
		}
		
		// This check holds for any bonus that is not negative, so the ones digit is drawn even
		// when the bonus is 0.
		if(totalBonus >= 0) {
			int i = totalBonus % 10;
			rect = new Rect();
			rect.Set(x, y, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i) / 780f, 0, 60f / 780f, 1));
			
			x += 50;
		}
	}
	
	/// <summary>
	/// There are five fixed slots 55 units apart starting at 290. startX advances whether or not a
	/// digit is drawn, so the number is right-aligned with the ones digit at 510 and the "m" image
	/// at 565. For example, 345 leaves the slots at 290 and 345 empty and puts 3 at 400, 4 at 455
	/// and 5 at 510. Only the five lowest digits are shown, because the top digit is taken mod 10.
	/// </summary>
	private void drawCurrDistance() {
		Rect rect;
		
		int startX = 0;
		int totalDistanceMoved = myGame.getDistanceMoved();
		
		startX = 290;
		int startY = 300;
		
		if(totalDistanceMoved >= 10000) {
			int i10000 = (totalDistanceMoved / 10000) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i10000) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 1000) {
			int i1000 = (totalDistanceMoved / 1000) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i1000) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 100) {
			int i100 = (totalDistanceMoved / 100) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i100) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 10) {
			int i10 = (totalDistanceMoved / 10) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i10) / 780f, 0, 60f / 780f, 1));
		}
		
		startX += 55;
		
		if(totalDistanceMoved >= 0) {
			int i1 = totalDistanceMoved % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i1) / 780f, 0, 60f / 780f, 1));
		}
		
		startX += 55;
		
		// The unit image is 34 tall and offset down by 28, so its bottom lines up with the 62-tall
		// digits (28 + 34 = 62).
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX, startY + 28, 50, 34)), myGame.imageDistanceM);
	}
	
	/// <summary>
	/// This uses the same five-slot, right-aligned layout as drawCurrDistance, one row lower at y
	/// 400. It always reads the first entry of myLevelDistance, whatever level was played.
	/// </summary>
	private void drawBestDistance() {
		Rect rect;
		
		int startX = 0;
		int totalDistanceMoved = myGame.myUser.myLevelDistance[0];
		
		startX = 290;
		int startY = 400;
		
		if(totalDistanceMoved >= 10000) {
			int i10000 = (totalDistanceMoved / 10000) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i10000) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 1000) {
			int i1000 = (totalDistanceMoved / 1000) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i1000) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 100) {
			int i100 = (totalDistanceMoved / 100) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i100) / 780f, 0, 60f / 780f, 1));
		}
		startX += 55;
		
		if(totalDistanceMoved >= 10) {
			int i10 = (totalDistanceMoved / 10) % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i10) / 780f, 0, 60f / 780f, 1));
		}
		
		startX += 55;
		
		if(totalDistanceMoved >= 0) {
			int i1 = totalDistanceMoved % 10;
			rect = new Rect();
			rect.Set(startX, startY, 60, 62);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), myGame.imageDistanceNumberBig, new Rect((180 + 60 * i1) / 780f, 0, 60f / 780f, 1));
		}
		
		startX += 55;
		
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX, startY + 28, 50, 34)), myGame.imageDistanceM);
	}
}
