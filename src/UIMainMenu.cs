/*
 * Runs the title screen. The screen starts with a single tap-to-start button, then shows the main
 * menu: normal levels, survival, the two shops and a web page of other games. Update drives ads,
 * title music, the login/ad processing and a frame countdown. OnGUI draws the current screen and
 * an optional house-ad overlay on top. Every menu button is ignored while the house ad is showing
 * or while myWaitCount is above zero, so a tap that closes or hits the ad does not also press a
 * menu button.
 */
using UnityEngine;

public class UIMainMenu : MyGameObject
{
	public Texture bg_main;
	public GUIStyle btnStartStyle;
	public GUIStyle btnSurvivalStyle;
	public GUIStyle btnShopStyle;
	public GUIStyle btnMoreGameStyle;

	/// <summary>
	/// Static, so it survives scene reloads: on the second and later Start the tap-to-start screen
	/// is skipped.
	/// </summary>
	public static bool myStartedGame = false;

	public RenderTexture myRenderTexture;
	public GameObject myUICamera;
	public bool myFirstTap;
	public bool myStartGameFlag;
	public int myWaitCount;

	private void Awake()
	{
		useGUILayout = false;
		myFirstTap = false;
	}

	public override void Start()
	{
		base.Start();

		if( myStartedGame )
		{
			myFirstTap = true;
		}
		myStartedGame = true;

		Resources.UnloadUnusedAssets();

		EtceteraAndroid.hideProgressDialog();
	}

	private void Update()
	{
		// Until the first tap, ads are shown once a touch arrives and hidden on each frame without
		// one.
		if( !myFirstTap )
		{
			if( iPhoneInput.touchCount > 0 )
			{
				myFirstTap = true;

				AdvertisementManager.showAds();
			}
			else
			{
				AdvertisementManager.hideAds();
			}
		}

		// myStartGameFlag is set straight after, so the title music is started only on the first
		// Update of this instance.
		if( !myStartGameFlag )
		{
			myGame.mySoundManager.playTitleMusic();
		}
		myStartGameFlag = true;

		myGame.myApplicationLogin.process();
		AdvertisementManager.process();

		// Counts down one per frame; OnGUI sets it to 5 after the start tap and to 10 after an ad
		// hit, blocking buttons for that many frames.
		if( myWaitCount > 0 )
			myWaitCount--;
	}

	private void OnGUI()
	{
		if( myGame.myMenuState != Game.MENU_STATE_MAIN_MENU )
			return;

		GUI.depth = GlobalRes.UI_MAIN_MENU_Z;

		if( !myFirstTap )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(0,490,640,470)), myGame.imageLogo );

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(107,444,426,72)),string.Empty,myGame.btnTap) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					myFirstTap = true;
					
					AdvertisementManager.showAds();

					myGame.mySoundManager.playSound( SoundManager.TYPE_START );

					myWaitCount = 5;
					return;
				}
			}
		}
		else
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(360,0,284,360)), myGame.imageLogoSmall );

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(12,356,340,92)),string.Empty,btnStartStyle) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					myGame.setGameMode( Game.GAME_MODE_NORMAL );
					myGame.setMenuState( Game.MENU_STATE_LEVEL_MENU );
						
					GameObject uilevelmenu = GameObject.Find( "UILevelMenu" );
					if( uilevelmenu )
					{
						UILevelMenu levelMenu = (UILevelMenu)uilevelmenu.GetComponent("UILevelMenu");
						// Preselects the level after the highest cleared one, capped at
						// LEVEL_COUNT. For example, with 3 cleared it selects 4, and with all
						// cleared it stays on the last level.
						levelMenu.mySelLevel = myGame.myUser.myClearLevel+1;
						if( levelMenu.mySelLevel > LevelRes.LEVEL_COUNT )
							levelMenu.mySelLevel = LevelRes.LEVEL_COUNT;
					}
			
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				}
			}

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(12,456,340,92)),string.Empty,btnSurvivalStyle) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					myGame.setGameMode( Game.GAME_MODE_SURVIVAL );
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
					
					// Survival always starts from level 1 and loads scene index 1 directly,
					// without the level menu.
					int level = 1;
					myGame.startGame( level );
					myGame.mySoundManager.stopMusic();
					Application.LoadLevel(1);
					return;
				}
			}

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(12,556,340,92)),string.Empty,btnShopStyle) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					myGame.setMenuState( Game.MENU_STATE_ITEM_SHOP_MENU );
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
					return;
				}
			}

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(12,656,430,96)),string.Empty,myGame.btnCharShop) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					myGame.setMenuState( Game.MENU_STATE_CHAR_SHOP_MENU );
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
					return;
				}
			}

			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(12,756,340,92)),string.Empty,btnMoreGameStyle) )
			{
				if( !myGame.myApplicationLogin.myShowAds && myWaitCount == 0 )
				{
					// The page's query string carries the current language code.
					EtceteraAndroid.showWebView( "http://apps.example/app/apps.php?pn=com.example.crazyboss&os=android&l="+LocalizationManager.getLang() );
				}
			}
		}

		// House Ad
		if( myGame.myApplicationLogin.myShowAds )
		{
			// The ad image is drawn centered at its native pixel size, not scaled by scaleByPhone.
			// The 50x50 close button is centered on its top-right corner.
			int w = myGame.myApplicationLogin.myImageTexture.width;
			int h = myGame.myApplicationLogin.myImageTexture.height;
			
			int dx = (Screen.width-w)/2;
			int dy = (Screen.height-h)/2;
			GUI.DrawTexture( new Rect(dx,dy,w,h), myGame.myApplicationLogin.myImageTexture );
			
			Rect closeRect = new Rect( 0,0,50,50 );
			closeRect.x = dx+w-closeRect.width/2;
			closeRect.y = dy-closeRect.height/2;
			if( GUI.Button(closeRect,string.Empty,myGame.btnHouseAdsClose) )
			{
				myGame.myApplicationLogin.myShowAds = false;
			}
			else if( Input.mousePosition.x >= closeRect.xMin && Input.mousePosition.x <= closeRect.xMax
				&& Screen.height-Input.mousePosition.y >= closeRect.yMin && Screen.height-Input.mousePosition.y <= closeRect.yMax )
			{
			}
			else if( myGame.myApplicationLogin.detect() )
			{
				myWaitCount = 10;
			}
		}
	}
}
