/*
 * Shows the game-over screen with retry, quit and shop buttons once the game's menu state says so
 * and the game is not paused. Each button disables this component, sets the next menu state, saves
 * user data, shows a loading dialog, raises myLoadingLevel and starts startLoad. Retry passes 1 to
 * startLoad and the others pass 0.
 */
using UnityEngine;

public class UIGameOver : MyGameObject
{
	public GUIStyle btnStartStyle;
	public Texture bg_main;
	
	private void Awake()
	{
		useGUILayout = false;
	}
	
	public override void Start()
	{
		base.Start();
		
		// The component stays off until something else enables it, so OnGUI does not run during
		// play.
		enabled = false;
	}
	
	private void OnGUI()
	{
		if(myGame.myPauseFlag)
		{
			return;
		}
		
		if(myGame.myMenuState != Game.MENU_STATE_GAMEOVER_MENU)
		{
			return;
		}
		
		GUI.depth = GlobalRes.UI_GAME_OVER_Z;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), myGame.imageCircleBG);	
		
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(18,142,604,116)), myGame.imageGameOver);	
		
		// The else-if chain handles at most one button per GUI event.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(262,720,116,116)),string.Empty, myGame.btnRetry))
		{
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_NONE);
			
			myGame.retryGame();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			
			myGame.myUser.saveData();
			
			EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
			myGame.myLoadingLevel = true;
			StartCoroutine(startLoad(1));
		}
		else if(GUI.Button(GlobalRes.scaleByPhone(new Rect(84,720,116,116)),string.Empty, myGame.btnGameOverQuitStyle))
		{
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
			
			myGame.myUser.saveData();
			
			// Quit and shop stop the music and set myNeedShowAds; retry leaves the music playing.
			myGame.mySoundManager.stopMusic();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			
			EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
			myGame.myLoadingLevel = true;
			StartCoroutine(startLoad(0));
			
			myGame.myApplicationLogin.myNeedShowAds = true;
		}
		else if(GUI.Button(GlobalRes.scaleByPhone(new Rect(444,720,116,116)),string.Empty, myGame.btnGameOverShopStyle))
		{
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_ITEM_SHOP_MENU);
			
			myGame.myUser.saveData();
			
			myGame.mySoundManager.stopMusic();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			
			EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
			myGame.myLoadingLevel = true;
			StartCoroutine(startLoad(0));
			
			myGame.myApplicationLogin.myNeedShowAds = true;
		}	
	}
	
	
}
