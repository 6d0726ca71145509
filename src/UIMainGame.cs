/*
 * Draws the in-game HUD over the running game and turns touches into moves of the main character.
 * OnGUI draws the counters every pass, then the count-down digit, the jump and pause buttons and,
 * in button mode, the tap steering. Update handles swipe steering. Both read and drive the shared
 * myGame state, and tmpRect is one scratch rectangle reused by every draw call. Digits come from
 * horizontal glyph strips: each digit is chosen by shifting the texture-coordinate window along
 * its strip.
 */
using UnityEngine;

public class UIMainGame : MyGameObject
{
	public GUIStyle btnLeftStyle;
	public GUIStyle btnRightStyle;
	public GUIStyle btnJumpStyle;
	private Vector2 myStartTouchPos;
	private float myStartTouchTime;
	private bool myStartTouch;
	private int myClickedCount;
	private int myLastCoin = -1;
	private int myLastHP = -1;
	private int myLastTime = -1;

	private Rect tmpRect = new Rect();

	private void Awake()
	{
		useGUILayout = false;
	}

	public override void Start()
	{
		base.Start();
	}

	private void Update()
	{
		// Swipe control is read here in Update, since it only needs the press and release
		// positions and no GUI events.
		if( myGame.myUser.myControlMethod == User.CONTROL_SWIPE )
		{
			if( myGame.myPauseFlag )
				return;

			if( Input.GetMouseButtonDown(0) )
			{
				myStartTouch = true;
				myStartTouchPos = Input.mousePosition;
				myStartTouchTime = Time.time;
			}
			else if( Input.GetMouseButtonUp(0) )
			{
				// A release counts as a swipe only if it comes under 2 seconds after the press and
				// the pointer moved more than 10 pixels; shorter moves are treated as taps and
				// ignored.
				float dt = Time.time-myStartTouchTime;
				Vector2 currMousePos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
				float d = (currMousePos-myStartTouchPos).magnitude;
				float dx = Mathf.Abs(Input.mousePosition.x-myStartTouchPos.x);
				float dy = Mathf.Abs(Input.mousePosition.y-myStartTouchPos.y);

				if( dt < 2 && d > 10 )
				{
					// Horizontal wins when dx is larger than dy, and the dy == 0 test keeps dx/dy
					// from dividing by zero. For example, dx = 40 and dy = 10 gives a ratio of 4,
					// which is a horizontal swipe.
					if( dy == 0 || dx/dy > 1 )
					{
						if( Input.mousePosition.x-myStartTouchPos.x > 0 )
						{
							myGame.myMainChar.moveRight();
						}
						else
						{
							myGame.myMainChar.moveLeft();
						}
					}
					else
					{
						// Input.mousePosition has y growing upward, so only an upward swipe jumps;
						// a downward swipe does nothing.
						if( Input.mousePosition.y-myStartTouchPos.y > 0 )
						{
							myGame.myMainChar.jump();
						}
					}
				}
			}
		}
	}

	private void OnGUI()
	{
		GUI.depth = GlobalRes.UI_MAIN_GAME_Z;

		// Time Window
		if( myGame.myGameMode == Game.GAME_MODE_NORMAL )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(388,8,248,114)), myGame.imageTimeWindow );
		}
		else
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(388,8,248,114)), myGame.imageDistanceWindow );
		}

		// Coin
		drawCoin();

		// HP
		drawHeart();

		// Time
		drawTime();

		// Distance
		drawDistanceBar();
		drawDistance();

		// The counters above still draw while paused; everything below (buttons and steering) is
		// skipped.
		if( myGame.myPauseFlag )
			return;

		if( myGame.myGameState == Game.STATE_COUNT_DOWN )
		{
			// Ceil makes 2.3 seconds show as 3, so the digit changes when a whole second runs out;
			// t indexes imageTimeNumber and negatives are skipped.
			int t = (int)Mathf.Ceil(myGame.myCountDownTime);
			tmpRect.Set( 250, 410, 140, 136 );
			if( t >= 0 )
			{
				GUI.DrawTexture( GlobalRes.scaleByPhone(tmpRect), myGame.imageTimeNumber[t] );
			}
		}

		// Jump
		if( myGame.myGameState == Game.STATE_PLAY && myGame.myUser.myControlMethod == User.CONTROL_BUTTON )
		{
			tmpRect.Set( 520, 740, 100, 100 );
			if( GUI.Button(GlobalRes.scaleByPhoneBottom(tmpRect),string.Empty,myGame.btnJumpStyle) )
			{
				if( myGame.myGameState == Game.STATE_PLAY )
				{
					if( !myGame.myPauseFlag )
						myGame.myMainChar.jump();
					// Returning ends this GUI pass right after the button's action, so no later
					// button or tap steering runs in the same event.
					return;
				}
			}
		}

		// The pause button is hidden while the tutorial menu is up.
		if( myGame.myMenuState != Game.MENU_STATE_TUTORIAL_MENU )
		{
			if( myGame.myGameState == Game.STATE_PLAY )
			{
				tmpRect.Set( 20,740,100,100 );
				if( GUI.Button(GlobalRes.scaleByPhoneBottom(tmpRect),string.Empty,myGame.btnPauseStyle) )
				{
					if( myGame.myGameState == Game.STATE_PLAY )
					{
						myGame.pause();
						myGame.setMenuState( Game.MENU_STATE_PAUSE_MENU );
						myGame.mySoundManager.pauseMusic();
						myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
					}
					return;
				}
			}
		}

		// Control
		if( myGame.myUser.myControlMethod == User.CONTROL_BUTTON && myGame.myGameState == Game.STATE_PLAY )
		{
			if( myGame.myPauseFlag )
				return;

			// While myResumeCount is above zero taps do not steer; the tutorial menu sets it to 2
			// when it advances or closes.
			if( myGame.myResumeCount > 0 )
				return;

			// GetMouseButtonUp stays true for the whole frame, but OnGUI runs once per GUI event;
			// acting only on the Repaint event moves the character once per release.
			if( Input.GetMouseButtonUp(0) && Event.current.type == EventType.Repaint )
			{
				// The screen is split in half: a release on the right half moves right and one on
				// the left moves left, unless it lands on the jump or pause button there.
				// Screen.height - y turns bottom-up mouse coordinates into the top-down GUI space
				// of the rects.
				if( Input.mousePosition.x > Screen.width/2 )
				{
					tmpRect.Set( 520,740,100,100 );
					Rect jumpRect = GlobalRes.scaleByPhoneBottom(tmpRect);
					if( Input.mousePosition.x >= jumpRect.xMin && Input.mousePosition.x <= jumpRect.xMax
						&& Screen.height-Input.mousePosition.y >= jumpRect.yMin && Screen.height-Input.mousePosition.y <= jumpRect.yMax )
					{
					}
					else
					{
						myGame.myMainChar.moveRight();
					}
				}
				else
				{
					tmpRect.Set( 20,740,100,100 );
					Rect pauseRect = GlobalRes.scaleByPhoneBottom(tmpRect);
					if( Input.mousePosition.x >= pauseRect.xMin && Input.mousePosition.x <= pauseRect.xMax
						&& Screen.height-Input.mousePosition.y >= pauseRect.yMin && Screen.height-Input.mousePosition.y <= pauseRect.yMax )
					{
					}
					else
					{
						myGame.myMainChar.moveLeft();
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the coin count as six fixed digits with leading zeros, clamped to
	/// GlobalRes.MAX_DISPLAY_COIN first.
	/// </summary>
	private void drawCoin()
	{
		int coin = myGame.myUser.myCoin;

		if( coin > GlobalRes.MAX_DISPLAY_COIN )
			coin = GlobalRes.MAX_DISPLAY_COIN;

		int left = 465;

		// d0 takes no % 10, so it stays a single glyph only while the clamped value is below
		// 1000000.
		int d0 = coin/100000;
		tmpRect.Set( left, 73, 30, 35 );
		// The coin strip holds ten glyphs, each 30 of 300 units wide, so digit d starts at u =
		// d*30/300 with width 0.1. For example, coin 12345 gives digits 0,1,2,3,4,5, and the 3 is
		// sampled from u = 0.3.
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d0*30/300f,0,0.1f,1) );
		left += 25;

		int d1 = coin/10000 % 10;
		tmpRect.Set( left, 73, 30, 35 );
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d1*30/300f,0,0.1f,1) );
		left += 25;

		int d2 = coin/1000 % 10;
		tmpRect.Set( left, 73, 30, 35 );
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d2*30/300f,0,0.1f,1) );
		left += 25;

		int d3 = coin/100 % 10;
		tmpRect.Set( left, 73, 30, 35 );
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d3*30/300f,0,0.1f,1) );
		left += 25;

		int d4 = coin/10 % 10;
		tmpRect.Set( left, 73, 30, 35 );
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d4*30/300f,0,0.1f,1) );
		left += 25;

		int d5 = coin % 10;
		tmpRect.Set( left, 73, 30, 35 );
		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(tmpRect), myGame.imageShopCoinNumber, new Rect(d5*30/300f,0,0.1f,1) );

		myLastCoin = coin;
	}

	/// <summary>
	/// Draws one empty heart per max HP, then overdraws filled hearts for current HP at the same
	/// 50-pixel steps, so lost HP shows as empty slots.
	/// </summary>
	private void drawHeart()
	{
		int left = 10;
		int top = 20;
		int step = 50;

		for( int i = 0; i < myGame.myUser.myMaxHP; i++ )
		{
			tmpRect.Set( left, top, 50, 50 );
			GUI.DrawTexture( GlobalRes.scaleByPhone(tmpRect), myGame.imageHeartBG );
			left += step;
		}

		left = 10;
		for( int i = 0; i < myGame.myHP; i++ )
		{
			tmpRect.Set( left, top, 50, 50 );
			GUI.DrawTexture( GlobalRes.scaleByPhone(tmpRect), myGame.imageHeart );
			left += step;
		}

		myLastHP = myGame.myHP;
	}

	private void drawTime()
	{
		if( myGame.myGameMode == Game.GAME_MODE_SURVIVAL )
			return;

		// Shows the rounded-up time as hundreds, tens and ones digits. The time strip is 780 units
		// wide, with 60-unit glyphs starting at 180, so digit n samples from (180+60n)/780 with
		// width 60/780 = 1/13. For example, 124.3 gives 125, and the 5 starts at 480/780.
		int time = (int)Mathf.Ceil(myGame.myTimeLeft);

		int min = time/100;
		tmpRect.Set( 465, 10, 60, 62 );
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageTime,new Rect((180+min*60)/780f,0,1/13f,1));

		int sec = (time/10)%10;
		tmpRect.Set( 465+50, 10, 60, 62 );
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageTime,new Rect((180+sec*60)/780f,0,1/13f,1));

		int sec2 = time%10;
		tmpRect.Set( 465+50+50, 10, 60, 62 );
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageTime,new Rect((180+sec2*60)/780f,0,1/13f,1));

		myLastTime = time;
	}

	/// <summary>
	/// Draws the vertical progress bar for modes other than survival.
	/// </summary>
	private void drawDistanceBar()
	{
		if( myGame.myGameMode == Game.GAME_MODE_SURVIVAL )
			return;

		GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(0,100,70,550)), myGame.imageDistanceBarBG );
		GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(0,100,70,550)), myGame.imageDistanceBarBG2 );

		int distanceMoved = myGame.getDistanceMoved();
		int levelLength = LevelRes.getLevelLength(myGame.myLevel);
		// p is the fraction of the level covered. The fill rect keeps its bottom at 625 and grows
		// upward, and the texture window 0..p shows only the matching bottom part of the bar
		// image. For example, p = 0.4 gives top 425 and height 200.
		float p = (float)distanceMoved/levelLength;

		// Forced to full on level clear, so the bar shows complete even if the distance count
		// stops short of the level length.
		if( myGame.myGameState == Game.STATE_LEVEL_CLEAR )
			p = 1f;

		GUI.DrawTextureWithTexCoords( GlobalRes.scaleByPhone(new Rect(23,125+500*(1-p),24,500*p)), myGame.imageDistanceBar, new Rect(0,0,1,p) );
	}

	/// <summary>
	/// Draws the distance in modes other than normal as six right-aligned slots. A leading zero is
	/// not drawn, but left still advances past its slot, so the ones digit always sits in the last
	/// slot. For example, 345 fills only the last three slots.
	/// </summary>
	private void drawDistance()
	{
		if( myGame.myGameMode == Game.GAME_MODE_NORMAL )
			return;

		int distanceMoved = myGame.getDistanceMoved();

		int left = 405;

		if( distanceMoved >= 100000 )
		{
			int d0 = distanceMoved/100000 % 10;
			tmpRect.Set( left, 20, 41, 48 );
			// The distance strip is 598 units wide, with 46-unit glyphs from 138 on, so digit d
			// starts at (138+46d)/598 with width 46/598 = 1/13.
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d0*46)/598f,0,1/13f,1));
		}
		left += 38;

		if( distanceMoved >= 10000 )
		{
			int d0 = distanceMoved/10000 % 10;
			tmpRect.Set( left, 20, 41, 48 );
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d0*46)/598f,0,1/13f,1));
		}
		left += 38;

		if( distanceMoved >= 1000 )
		{
			int d0 = distanceMoved/1000 % 10;
			tmpRect.Set( left, 20, 41, 48 );
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d0*46)/598f,0,1/13f,1));
		}
		left += 38;

		if( distanceMoved >= 100 )
		{
			int d0 = distanceMoved/100 % 10;
			tmpRect.Set( left, 20, 41, 48 );
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d0*46)/598f,0,1/13f,1));
		}
		left += 38;

		if( distanceMoved >= 10 )
		{
			int d1 = distanceMoved/10 % 10;
			tmpRect.Set( left, 20, 41, 48 );
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d1*46)/598f,0,1/13f,1));
		}
		left += 38;

		int d2 = distanceMoved%10;
		tmpRect.Set( left, 20, 41, 48 );
		GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(tmpRect),myGame.imageDistanceNumber,new Rect((138+d2*46)/598f,0,1/13f,1));
	}
}
