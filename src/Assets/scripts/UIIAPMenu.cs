/*
 * Runs the coin purchase screen. Three buttons pick a product, and later in the same OnGUI pass
 * the choice is handed to the InGamePurchase object and IABAndroid is initialised. The selection
 * field acts as a one-shot request, set by a button and cleared after it is handled. Back returns
 * to the menu stored in myLastMenu, and quit goes to the main menu.
 */
using UnityEngine;

public class UIIAPMenu : MyGameObject
{
	/// <summary>
	/// Index into InGamePurchase.myProductList, or -1 when no purchase is pending; the buttons use
	/// only 2, 3 and 4.
	/// </summary>
	public int myIAPItemIndex = 0;
	private void Awake()
	{
		useGUILayout = false;
	}
	
	public override void Start()
	{
		base.Start();
		
		myIAPItemIndex = -1;
	}
	
	private void OnGUI()
	{
		if(myGame.myMenuState != Game.MENU_STATE_IAP_MENU)
		{
			return;
		}
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), myGame.imageShopBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(104, 24, 432, 98)), myGame.imageIAPTitle);
		
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(36,240,568,418)), myGame.imageIAPWindow);
		
		drawCoin();
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(52, 280, 260, 90)), string.Empty, myGame.btnIAPStyle03))
		{
			// The select sound plays only when the choice changes.
			if(myIAPItemIndex != 2)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);	
			}
			
			myIAPItemIndex = 2;
		}
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(316, 280, 260, 90)), string.Empty, myGame.btnIAPStyle04))
		{
			if(myIAPItemIndex != 3)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);	
			}
			
			myIAPItemIndex = 3;
		}
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(170, 400, 300, 120)), string.Empty, myGame.btnIAPStyle05))
		{
			if(myIAPItemIndex != 4)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);	
			}
			
			myIAPItemIndex = 4;
		}
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 818, 116, 116)), string.Empty, myGame.btnPrevStyle))
		{
			// Returns to whichever menu set myLastMenu, such as the character shop.
			myGame.setMenuState(myGame.myLastMenu);
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			return;	
		}
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(262, 810, 116, 116)), string.Empty, myGame.btnGameOverQuitStyle))
		{
			myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			return;
		}
		
		// Runs after the buttons, so a click starts the purchase in the same event. The index is
		// cleared even when the object is missing, so a failed lookup is dropped rather than
		// retried every frame.
		if(myIAPItemIndex != -1)
		{
			GameObject obj = GameObject.Find("InGamePurchase");
			if(obj)
			{
				InGamePurchase iap = (InGamePurchase)obj.GetComponent("InGamePurchase");
				// The product id is stored on the component before billing is initialised.
				iap.myProductID = InGamePurchase.myProductList[myIAPItemIndex];
				
				IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
				
				EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");

				myGame.mySoundManager.playSound(SoundManager.TYPE_UPGRADE);
			}
			
			myIAPItemIndex = -1;
		}
	
	}
	
	/// <summary>
	/// Same six-digit, zero-padded coin readout as the character shop.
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
