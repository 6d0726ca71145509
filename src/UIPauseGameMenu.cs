/*
 * Runs the pause overlay shown while myMenuState is the pause menu. The overlay offers resume,
 * restart, help, quit, a control-method toggle and a sound toggle. The main buttons form one
 * else-if chain, so at most one acts per GUI pass, and the toggles are drawn only when none fired.
 * The component disables itself on Start and again when resume or help hands control elsewhere.
 */
using UnityEngine;

public class UIPauseGameMenu : MyGameObject
{
	public GUIStyle btnResumeStyle;

	public int myShowSureAction;
	public static int ACTION_RESTART = 1;
	public static int ACTION_QUIT = 2;


	private void Awake()
	{
		useGUILayout = false;
	}

	public override void Start()
	{
		base.Start();
		
		enabled = false;
	}
	
	private void OnGUI()
	{
		if( myGame.myMenuState != Game.MENU_STATE_PAUSE_MENU )
			return;
		
		GUI.depth = GlobalRes.UI_PAUSE_GAME_Z;
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), myGame.imagePauseBG );
		GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(52,130,536,700)), myGame.imagePauseWindow );

		if( GUI.Button(GlobalRes.scaleByPhone(new Rect(106,206,426,96)),string.Empty,myGame.btnResumeStyle) )
		{
			myGame.resume();
			myGame.setMenuState( Game.MENU_STATE_NONE );
			myGame.mySoundManager.resumeMusic();
			myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );

			// Disables this component after resuming, so OnGUI stops running until it is enabled
			// again.
			enabled = false;
		}
		else if( GUI.Button(GlobalRes.scaleByPhone(new Rect(262,696,116,116)),string.Empty,myGame.btnRestartStyle) )
		{
			myShowSureAction = ACTION_RESTART;
			myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );

			myGame.retryGame();
			myGame.setMenuState( Game.MENU_STATE_NONE );
			
			EtceteraAndroid.showProgressDialog("", "Loading...");
			myGame.myLoadingLevel = true;
			// Restart and quit both show a loading dialog, set myLoadingLevel and load a scene
			// through startLoad: index 1 for restart and index 0 for quit.
			StartCoroutine( startLoad(1) );
		}
		else if( GUI.Button(GlobalRes.scaleByPhone(new Rect(412,696,116,116)),string.Empty,myGame.btnHelpStyle) )
		{
			myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
			myGame.setMenuState( Game.MENU_STATE_TUTORIAL_MENU );
			// Marks the tutorial as opened from the game and rewinds it to stage 1, so its final
			// button resumes play and its skip returns here.
			myGame.myUITutorialMenu.myMainGameFlag = true;
			myGame.myUITutorialMenu.myStage = 1;
			enabled = false;
		}
		else if( GUI.Button(GlobalRes.scaleByPhone(new Rect(112,696,116,116)),string.Empty,myGame.btnQuitStyle) )
		{
			myShowSureAction = ACTION_QUIT;
			myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
			myGame.setMenuState( Game.MENU_STATE_MAIN_MENU );
			myGame.mySoundManager.stopMusic();
			
			EtceteraAndroid.showProgressDialog("", "Loading...");
			myGame.myLoadingLevel = true;
			StartCoroutine( startLoad(0) );
			// Asks for ads to be shown once the main menu is back.
			myGame.myApplicationLogin.myNeedShowAds = true;
		}
		else
		{
			drawControlMethod();
			drawSound();
		}
	}

	/// <summary>
	/// The button shows the current method, and pressing it switches to the other of the two.
	/// </summary>
	private void drawControlMethod()
	{
		if( myGame.myUser.myControlMethod == User.CONTROL_BUTTON )
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(106,316,426,96)),string.Empty,myGame.btnControlTap) )
			{
				myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				myGame.myUser.changeControl(User.CONTROL_SWIPE);
			}
		}
		else if( myGame.myUser.myControlMethod == User.CONTROL_SWIPE )
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(106,316,426,96)),string.Empty,myGame.btnControlFlick) )
			{
				myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				myGame.myUser.changeControl(User.CONTROL_BUTTON);
			}
		}
	}

	/// <summary>
	/// The button shows the current sound state, and each press saves the user data straight away.
	/// </summary>
	private void drawSound()
	{
		if( myGame.myUser.mySound == GameRes.SOUND_ON )
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(106,426,426,96)),string.Empty,myGame.btnOnStyle) )
			{
				myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				myGame.myUser.setSound(2);
				myGame.myUser.saveData();
			}
		}
		else
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(106,426,426,96)),string.Empty,myGame.btnOffStyle) )
			{
				myGame.myUser.setSound(GameRes.SOUND_ON);
				myGame.myUser.saveData();
			}
		}
	}
}
