/*
 * Runs the character shop screen, where the player browses head or body parts, buys or equips
 * them, and sees coins and prices drawn as digit sprites. Update turns mouse drags into a
 * horizontal offset. On release it either slides back or pages to the neighbouring item. OnGUI
 * reads that same offset, myCurrCharPartIndex and mySelectedCharIndex to draw a sliding carousel.
 * A page change first adjusts the index and pushes the offset a full SWAP_OFFSET the other way, so
 * the new item glides in from the side. Drawing happens only while the game's menu state is the
 * char shop menu.
 */
using UnityEngine;

public class UICharShopMenu : MyGameObject
{
	/// <summary>
	/// Distance in design units between neighbouring carousel items; paging adds or subtracts it
	/// from myOffsetX so the slide ends exactly on the new item.
	/// </summary>
	public static int SWAP_OFFSET = 320;
	private void Awake()
	{
		// With GUILayout off, Unity skips the layout pass, so OnGUI runs without the extra Layout
		// event.
		useGUILayout = false;
	}
	
	public override void Start()
	{
		base.Start();
	}

	public int myItemIndex = -1;//每个商品对应一个唯一的id
	public int myItemType = -1;//商品种类
	public float myIAPTime = 0;
	private void Update()
	{
		// A drag must exceed an eighth of the screen width to count as a page turn; on a 1080-wide
		// screen that is 135 pixels.
		int key = Screen.width/8;
		// Drags are ignored while a slide animation runs, and they are tracked whatever the menu
		// state, since only OnGUI checks the state.
		if(!myMoveFlag)
		{
			if(Input.GetMouseButtonDown(0))
			{
				myDownX = Input.mousePosition.x;
				myOffsetX = 0;
			}
			else if(Input.GetMouseButton(0))
			{
				myOffsetX = Input.mousePosition.x - myDownX;	
			}
			else if(Input.GetMouseButtonUp(0))
			{
				// Short drags, or drags toward a side with no more items, slide back to the
				// current item.
				if (Mathf.Abs(myOffsetX) < key
					|| !canGotoNextPage(myOffsetX))
				{
					startMoveBack();
				}
				else
				{
					startMoveToNext();
				}
			}
		}
		
		if(myMoveFlag)
		{
			// Each frame moves myOffsetX toward zero by velocity times delta time; a sign change
			// means it overshot, so it is clamped to 0 and the slide ends.
			float oldOffsetX=myOffsetX;
			if(myOffsetX < 0)
				myOffsetX += (myVelocityX*Time.deltaTime);
			else
				myOffsetX -= (myVelocityX*Time.deltaTime);
			
			if((oldOffsetX < 0 && myOffsetX >= 0)
				|| (oldOffsetX > 0 && myOffsetX <= 0))
			{
				myOffsetX = 0;
				myMoveFlag = false;
			}
			
			// Speed starts at UI_SLIDE_SPEED_MAX and falls by UI_SLIDE_DEACC per second, never
			// below UI_SLIDE_SPEED_MIN, so the slide keeps progressing until it reaches zero.
			myVelocityX -= (GlobalRes.UI_SLIDE_DEACC*Time.deltaTime);
			if(myVelocityX < GlobalRes.UI_SLIDE_SPEED_MIN)
				myVelocityX = GlobalRes.UI_SLIDE_SPEED_MIN;
		}
	}
	
	//商店界面滑动相关,需要设定可滑动的阀值,当offset小于阀值时，回归原位
	public float myDownX = 0;
	/// <summary>
	/// Positive while the items are shifted right, negative when shifted left; at zero the current
	/// item is centred and its button can be clicked.
	/// </summary>
	public float myOffsetX= 0;
	
	/// <summary>
	/// True while Update animates myOffsetX back to zero.
	/// </summary>
	public bool myMoveFlag = false;
	public float myVelocityX = 0;
	/// <summary>
	/// A positive offset (drag right) asks for the previous item, allowed only above index 0. A
	/// negative one asks for the next, refused once the index reaches the head or body item count,
	/// so indexes run from 0 up to that count inclusive. Zero returns false, and other categories
	/// are always allowed forward.
	/// </summary>
	private bool canGotoNextPage(float offset)
	{
		if(offset == 0)
		{
			return false;
		}
	
		if(offset > 0)
		{
			if(myCurrCharPartIndex <= 0)
			{
				return false;
			}
			return true;
		}
		else if(offset < 0)
		{
			if(mySelectedCharIndex == GlobalRes.HEAD_TYPE)
			{
				if(myCurrCharPartIndex >= GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT)
				{
					return false;
				}
			}
			else if(mySelectedCharIndex == GlobalRes.BODY_TYPE)
			{
				if(myCurrCharPartIndex >= GlobalRes.MAIN_CHAR_COUNT)
				{
					return false;
				}
			
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Slides the current item back to centre; with no offset there is nothing to animate.
	/// </summary>
	private void startMoveBack()
	{
		if(myOffsetX == 0)
			return;
		myMoveFlag = true;
		myVelocityX = GlobalRes.UI_SLIDE_SPEED_MAX;
	}

	/// <summary>
	/// Commits the page turn before animating. A left drag of -100 becomes 220 with the index one
	/// higher, so the new current item slides in from the right and settles at 0. A right drag does
	/// the mirror and lowers the index.
	/// </summary>
	private void startMoveToNext()
	{
		if(myOffsetX < 0)
		{
			myOffsetX += SWAP_OFFSET;
			myCurrCharPartIndex ++;
		}
		else
		{
			myOffsetX -= SWAP_OFFSET;
			myCurrCharPartIndex --;
		}
		
		myMoveFlag = true;
		myVelocityX = GlobalRes.UI_SLIDE_SPEED_MAX;
	}
	
	/// <summary>
	/// 0 means no category dialog is open; HEAD_TYPE or BODY_TYPE picks which list the carousel
	/// shows.
	/// </summary>
	public int mySelectedCharIndex = 0;
	/// <summary>
	/// Index of the part shown in the centre of the carousel, within the selected category.
	/// </summary>
	public int myCurrCharPartIndex = 0;
	
	
	private void OnGUI()
	{
		if(myGame.myMenuState != Game.MENU_STATE_CHAR_SHOP_MENU)
		{
			return;
		}
		
		AdvertisementManager.hideAds();
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.imagePauseBG);
	
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(60, 30, 522, 78)), myGame.imageCharShopTitle);
		
		// The category buttons open a dialog only when none is open, starting it on the part the
		// user currently wears.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(329, 324, 279, 88)), string.Empty, myGame.btnHead))
		{
			if(mySelectedCharIndex==0)
			{
				mySelectedCharIndex = GlobalRes.HEAD_TYPE;	
				myCurrCharPartIndex = myGame.myUser.myCurrMainCharHeadItem;
			}
		}
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(329, 502, 279, 88)), string.Empty, myGame.btnBody))
		{
			if(mySelectedCharIndex==0)
			{
				mySelectedCharIndex = GlobalRes.BODY_TYPE;	
				myCurrCharPartIndex = myGame.myUser.myCurrMainChar;
			}
		}
		
		// Quit and bank buttons exist only while no dialog is open, so they cannot be pressed
		// through it.
		if(mySelectedCharIndex==0)
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(35, 821, 116, 116)), string.Empty, myGame.btnGameOverQuitStyle))
			{
				if(mySelectedCharIndex == 0)
				{
					myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					return;
				}
			}
			
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(189, 834, 420, 90)), string.Empty, myGame.btnBankStyle))
			{
				myGame.setMenuState(Game.MENU_STATE_IAP_MENU);
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				// Recorded so the IAP screen's back button returns here.
				myGame.myLastMenu = Game.MENU_STATE_CHAR_SHOP_MENU;
				return;
				
			}
		}
		// Order sets layering: the coin and the worn character draw first, then the dialog over
		// them.
		drawCoin();
		
		drawCurrChar();
		
		if(mySelectedCharIndex != 0)
		{
			drawSelectedCharDialog();
		}
		
	}
	
	/// <summary>
	/// Draws the worn body and head from the user's current indexes; the head rect overlaps the top
	/// of the body rect and is drawn after it.
	/// </summary>
	private void drawCurrChar()
	{
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(84, 288, 180, 520)), myGame.imageBodyPartArray[myGame.myUser.myCurrMainChar]);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(84, 214, 180, 250)), myGame.imageHeadPartArray[myGame.myUser.myCurrMainCharHeadItem]);
	}
	
	/// <summary>
	/// Draws the dialog for the selected category: a carousel, close button, price and buy button
	/// for unowned parts or an equip button for owned ones, and arrow buttons that page like a
	/// swipe.
	/// </summary>
	private void drawSelectedCharDialog()
	{
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(36, 210, 568, 713)), myGame.imageCharShopDialog);
	
		int select = -1;
		if (mySelectedCharIndex == GlobalRes.HEAD_TYPE)
		{
			GUIStyle styleLeft = null;
			GUIStyle styleMiddle = null;
			GUIStyle styleRight = null;
			// Neighbours stay null at the ends, so nothing is drawn beside the first item. The
			// right one is read at indexes up to MAIN_CHAR_HEAD_ITEM_COUNT.
			if (myCurrCharPartIndex > 0)
				styleLeft = myGame.btnHeadPartBArray[myCurrCharPartIndex-1];
			
			styleMiddle = myGame.btnHeadPartBArray[myCurrCharPartIndex];
			
			if (myCurrCharPartIndex < GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT)
				styleRight = myGame.btnHeadPartBArray[myCurrCharPartIndex+1];
			
			if (drawOneHeadPart(styleLeft, styleMiddle, styleRight) == 1)
				select = myCurrCharPartIndex;
		}
		else if (mySelectedCharIndex == GlobalRes.BODY_TYPE)
		{
			GUIStyle styleLeft = null;
			GUIStyle styleMiddle = null;
			GUIStyle styleRight = null;
			if (myCurrCharPartIndex > 0)
				styleLeft = myGame.btnBodyPartArray[myCurrCharPartIndex-1];
			
			styleMiddle = myGame.btnBodyPartArray[myCurrCharPartIndex];
			
			if (myCurrCharPartIndex < GlobalRes.MAIN_CHAR_COUNT)
				styleRight = myGame.btnBodyPartArray[myCurrCharPartIndex+1];
			
			if (drawOneCharPart(styleLeft, styleMiddle, styleRight) == 1)
				select = myCurrCharPartIndex;
		}
		
		
		// Closing clears only the category; myCurrCharPartIndex is reset when a category is opened
		// again.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(530, 205, 78, 78)), string.Empty, myGame.btnCloseButton))
		{
			mySelectedCharIndex = 0;
		}
		
		if(!myGame.myUser.hasCharPart(mySelectedCharIndex,myCurrCharPartIndex))
		{
			int xOffset = 0;
			int realX = 258;
			int realY = 746;
			int price = myGame.myUser.getCharPartPrice(mySelectedCharIndex, myCurrCharPartIndex);
			// Five fixed 28-wide slots right-align the price. Leading digits are drawn only when
			// the price is large enough, but xOffset advances regardless. For 350, slots one and
			// two stay empty and 3, 5, 0 fill slots three to five. Each digit d samples a
			// 1/13-wide cell starting at (84+28d)/364, so 5 starts at 224/364.
			if (price >= 10000)
			{
				int digit = price/10000;
				GUI.DrawTextureWithTexCoords(
					GlobalRes.scaleByPhone(new Rect(realX+xOffset,realY,28,36)),myGame.imageShopPriceNumber,
					new Rect((84 + digit*28)/364f,0,(1f/13f),1));
			}
			xOffset += 28;
			
			if (price >= 1000)
			{
				int digit = (price/1000)%10;
				GUI.DrawTextureWithTexCoords(
					GlobalRes.scaleByPhone(new Rect(realX+xOffset,realY,28,36)),myGame.imageShopPriceNumber,
					new Rect((84 + digit*28)/364f,0,(1f/13f),1));
			}
			xOffset += 28;
			
			if (price >= 100)
			{
				int digit = (price/100)%10;
				GUI.DrawTextureWithTexCoords(
					GlobalRes.scaleByPhone(new Rect(realX+xOffset,realY,28,36)),myGame.imageShopPriceNumber,
					new Rect((84 + digit*28)/364f,0,(1f/13f),1));
			}
			xOffset += 28;
			
			if (price >= 10)
			{
				int digit = (price/10)%10;
				GUI.DrawTextureWithTexCoords(
					GlobalRes.scaleByPhone(new Rect(realX+xOffset,realY,28,36)),myGame.imageShopPriceNumber,
					new Rect((84 + digit*28)/364f,0,(1f/13f),1));
			}
			xOffset += 28;
			
			int digit1 = (price/1)%10;
			GUI.DrawTextureWithTexCoords(
				GlobalRes.scaleByPhone(new Rect(realX+xOffset,realY,28,36)),myGame.imageShopPriceNumber,
				new Rect((84 + digit1*28)/364f,0,(1f/13f),1));
			
			// buyCharPart's result picks the sound: the upgrade sound on success, the plain button
			// sound otherwise.
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(207, 808, 236, 88)), string.Empty, myGame.btnBuy))
			{
				if(myGame.myUser.buyCharPart(mySelectedCharIndex,myCurrCharPartIndex))
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_UPGRADE);
				}
				else
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				}
			}
		}
		else
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(207, 808, 236, 88)), string.Empty, myGame.btnEquip))
			{
				myGame.myUser.equipCharPart(mySelectedCharIndex, myCurrCharPartIndex);
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			}	
		}
		
		// canGotoNextPage(1) and (-1) reuse the swipe rules to decide whether the previous and
		// next arrows appear.
		if(canGotoNextPage(1))
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(50,400,116,116)),string.Empty, myGame.btnPrevStyle))
			{
				// Same end state as a right swipe. The index is lowered and the offset set a full
				// page negative, so the new item slides in from the left to centre.
				myCurrCharPartIndex --;
				myOffsetX = -SWAP_OFFSET;
				myMoveFlag = true;
				myVelocityX = GlobalRes.UI_SLIDE_SPEED_MAX;
			}
		}
		
		if(canGotoNextPage(-1))
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(474,400,116,116)),string.Empty, myGame.btnNextStyle))
			{
				// Mirror of the previous arrow: the next item starts a page to the right.
				myCurrCharPartIndex ++;
				myOffsetX = SWAP_OFFSET;
				myMoveFlag = true;
				myVelocityX = GlobalRes.UI_SLIDE_SPEED_MAX;
			}
		}
	}
	
	/// <summary>
	/// Draws the body carousel inside a group that clips to design x 200 to 440, returning 1 only
	/// when the centre item is clicked at rest. Items sit at 37 plus myOffsetX inside the group. A
	/// neighbour is drawn one SWAP_OFFSET away on the side being uncovered, and its click does
	/// nothing.
	/// </summary>
	private int drawOneCharPart(GUIStyle btn1,GUIStyle btn2, GUIStyle btn3)
	{
		int column_width = 200;
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(column_width, 0, 640 - column_width*2, 960)));
		
		int select = 0;
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(237-column_width+myOffsetX, 227, 180, 520)), string.Empty, btn2))
		{
			// Clicks while sliding are ignored; the int cast treats any offset between -1 and 1 as
			// centred.
			if((int)myOffsetX == 0)
				select = 1;
		}
		
		if(myOffsetX < 0)
		{
			if(btn3 != null)
			{
				if(GUI.Button(GlobalRes.scaleByPhone(new Rect(237-column_width+myOffsetX+SWAP_OFFSET, 227, 180, 520)), string.Empty, btn3))
				{
				}
			}
		}
		
		if(myOffsetX > 0)
		{
			if(btn1 != null)
			{
				if(GUI.Button(GlobalRes.scaleByPhone(new Rect(237-column_width+myOffsetX-SWAP_OFFSET, 227, 180, 520)), string.Empty, btn1))
				{
				}
			}	
		}
		
		GUI.EndGroup();
		
		return select;
	}
	
	/// <summary>
	/// Same carousel for heads with a 150 margin, so the clip spans design x 150 to 490. Each item
	/// is a 450-square placed at -49 plus myOffsetX, wider than the clip window.
	/// </summary>
	private int drawOneHeadPart(GUIStyle btn1,GUIStyle btn2, GUIStyle btn3)
	{
		int column_width = 150;
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(column_width, 0, 640 - column_width*2, 960)));
		
		int select = 0;
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(101-column_width+myOffsetX, 282, 450, 450)), string.Empty, btn2))
		{
			if((int)myOffsetX == 0)
				select = 1;
		}
		
		if(myOffsetX < 0)
		{
			if(btn3 != null)
			{
				if(GUI.Button(GlobalRes.scaleByPhone(new Rect(101-column_width+myOffsetX+SWAP_OFFSET, 282, 450, 450)), string.Empty, btn3))
				{
				}
			}
		}
		
		if(myOffsetX > 0)
		{
			if(btn1 != null)
			{
				if(GUI.Button(GlobalRes.scaleByPhone(new Rect(101-column_width+myOffsetX-SWAP_OFFSET, 282, 450, 450)), string.Empty, btn1))
				{
				}
			}	
		}
		

		
		GUI.EndGroup();
		
		return select;
	}
	
	/// <summary>
	/// Draws a price with the same right-aligned five-slot layout as the dialog, placed at design
	/// (50, 600).
	/// </summary>
	private void drawItemPrice(int price)
	{
		int digitWidth = 28;
		int x = 0;
		int realX = 50;
		int realY = 600;
		if (price >= 10000)
		{
			int digit = price/10000;
			GUI.DrawTextureWithTexCoords(
				GlobalRes.scaleByPhone(new Rect(realX+x,realY,28,36)),myGame.imageShopPriceNumber,
				new Rect((84 + digit*28)/364f,0,(1f/13f),1));
		}
		x += digitWidth;

		if (price >= 1000)
		{
			int digit = (price/1000)%10;
			GUI.DrawTextureWithTexCoords(
				GlobalRes.scaleByPhone(new Rect(realX+x,realY,28,36)),myGame.imageShopPriceNumber,
				new Rect((84 + digit*28)/364f,0,(1f/13f),1));
		}
		x += digitWidth;

		if (price >= 100)
		{
			int digit = (price/100)%10;
			GUI.DrawTextureWithTexCoords(
				GlobalRes.scaleByPhone(new Rect(realX+x,realY,28,36)),myGame.imageShopPriceNumber,
				new Rect((84 + digit*28)/364f,0,(1f/13f),1));
		}
		x += digitWidth;

		if (price >= 10)
		{
			int digit = (price/10)%10;
			GUI.DrawTextureWithTexCoords(
				GlobalRes.scaleByPhone(new Rect(realX+x,realY,28,36)),myGame.imageShopPriceNumber,
				new Rect((84 + digit*28)/364f,0,(1f/13f),1));
		}
		x += digitWidth;
		
		int digit1 = (price/1)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(realX+x,realY,28,36)),myGame.imageShopPriceNumber,
			new Rect((84 + digit1*28)/364f,0,(1f/13f),1));
	}
	
	/// <summary>
	/// Draws the coin icon and the balance, capped at MAX_DISPLAY_COIN, as six digits 26 apart with
	/// leading zeros. Each digit is a 0.1-wide cell of a ten-cell strip, so 1234 shows as 001234.
	/// </summary>
	private void drawCoin()
	{
		//coin
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(202, 146, 48, 54)), myGame.imageShopCoin);
		int coin = myGame.myUser.myCoin;
		if(coin > GlobalRes.MAX_DISPLAY_COIN)
			coin = GlobalRes.MAX_DISPLAY_COIN;
		
		int x = 250;
		int digit = coin/(10*10000);
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
		x += 26;
		digit = (coin/10000)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
		x += 26;
		digit = (coin/1000)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
		x += 26;
		digit = (coin/100)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
		x += 26;
		digit = (coin/10)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
		x += 26;
		digit = (coin/1)%10;
		GUI.DrawTextureWithTexCoords(
			GlobalRes.scaleByPhone(new Rect(x,155,30,35)),myGame.imageShopCoinNumber,
			new Rect(digit*30/300f,0,0.1f,1));
	}
}
