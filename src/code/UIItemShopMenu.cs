/*
 * Draws the item shop screen with Unity's immediate-mode GUI on every GUI event, but only while
 * the game is in the item shop menu state. With nothing selected, OnGUI lays out a two-by-three
 * grid of upgrade buttons through drawItem; once one is pressed, drawItemDesc shows a detail panel
 * for it and OnGUI adds an upgrade button under it. The selection is kept in myItemType, with -1
 * meaning none. drawItem sets it, and the panel's close button or a successful purchase sets it
 * back to -1. Item levels and the coin balance come from myGame.myUser, and numbers are drawn by
 * cutting digit slices out of number-strip textures.
 */
using UnityEngine;

public class UIItemShopMenu : MyGameObject {
    public GUIStyle btnStartStyle;
    public float myIAPTime;

    public int myItemIndex = -1;
    /// <summary>
    /// Currently selected ItemManager item type, or -1 while the grid is showing. It survives
    /// leaving the shop, so coming back later reopens the same panel.
    /// </summary>
    public int myItemType = -1;

    void Awake() {
        // Turns off Unity's layout pass, so OnGUI is not called for the extra layout event.
        // Nothing here uses GUILayout, because every control is placed with a fixed Rect.
        useGUILayout = false;
    }

    // Use this for initialization
    public override void Start () {
        base.Start();
    }
	
    void OnGUI() {
        // Only the active menu draws, so this component draws nothing while any other menu state
        // is set.
        if (myGame.myMenuState != Game.MENU_STATE_ITEM_SHOP_MENU)
            return;
        // Called on every GUI event while the shop is open, so ads stay hidden for as long as the
        // shop is on screen.
        AdvertisementManager.hideAds();

        // Immediate-mode GUI paints in call order, so the full-screen background goes first and
        // everything after it is drawn on top. The other Rects are written in fixed layout
        // coordinates and passed through GlobalRes.scaleByPhone.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.imageShopBG);
        
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(127, 32, 386, 78)), myGame.imageShopTitle);
        // The grid shows only when nothing is selected, in two rows at y 222 and 424 with columns
        // at x 0, 210 and 420. The detail panel takes over this area when an item is selected.
        if (myItemType==-1) {
            // Max HP has no item level of its own, so its level is myMaxHP - 1. The cost is looked
            // up with myMaxHP, which is the next level. For example, myMaxHP 2 gives level 1, and
            // the price shown is for level 2.
            drawItem(ItemManager.TYPE_MAX_HP, 0, 222, myGame.btnHeart01Style, myGame.btnHeart02Style, myGame.btnHeart03Style, myGame.imageHeart01, myGame.imageHeart02, myGame.imageHeart03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_MAX_HP,myGame.myUser.myMaxHP), myGame.myUser.myMaxHP-1);
            // The other items take their level from getItemLevel and are priced at that level plus
            // one, the level a purchase would reach.
            drawItem(ItemManager.TYPE_SPEED, 210, 222, myGame.btnShoe01Style, myGame.btnShoe02Style, myGame.btnShoe03Style, myGame.imageShoe01, myGame.imageShoe02, myGame.imageShoe03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_SPEED,myGame.myUser.getItemLevel(ItemManager.TYPE_SPEED)+1), myGame.myUser.getItemLevel(ItemManager.TYPE_SPEED));
            drawItem(ItemManager.TYPE_COIN_MAGNET, 420, 222, myGame.btnMag01Style, myGame.btnMag02Style, myGame.btnMag03Style, myGame.imageMag01, myGame.imageMag02, myGame.imageMag03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_COIN_MAGNET,myGame.myUser.getItemLevel(ItemManager.TYPE_COIN_MAGNET)+1), myGame.myUser.getItemLevel(ItemManager.TYPE_COIN_MAGNET));

            drawItem(ItemManager.TYPE_INVINCIBLE, 0, 424, myGame.btnHat01Style, myGame.btnHat02Style, myGame.btnHat03Style, myGame.imageHat01, myGame.imageHat02, myGame.imageHat03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_INVINCIBLE,myGame.myUser.getItemLevel(ItemManager.TYPE_INVINCIBLE)+1), myGame.myUser.getItemLevel(ItemManager.TYPE_INVINCIBLE));
            drawItem(ItemManager.TYPE_BOMB, 210, 424, myGame.btnBomb01Style, myGame.btnBomb02Style, myGame.btnBomb03Style, myGame.imageBomb01, myGame.imageBomb02, myGame.imageBomb03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_BOMB,myGame.myUser.getItemLevel(ItemManager.TYPE_BOMB)+1), myGame.myUser.getItemLevel(ItemManager.TYPE_BOMB));
            drawItem(ItemManager.TYPE_COIN_BOMB, 420, 424, myGame.btnMB01Style, myGame.btnMB02Style, myGame.btnMB03Style, myGame.imageMB01, myGame.imageMB02, myGame.imageMB03, GlobalRes.itemUpgradeCost(ItemManager.TYPE_COIN_BOMB,myGame.myUser.getItemLevel(ItemManager.TYPE_COIN_BOMB)+1), myGame.myUser.getItemLevel(ItemManager.TYPE_COIN_BOMB));
        }

        // Safe to call every pass, because drawItemDesc returns at once when myItemType is -1.
        drawItemDesc(myItemType);
        drawCoin();
        
        
        // Opens the coin purchase menu and records the shop as the last menu. The return skips the
        // rest of this pass, so no upgrade button is handled on the same event.
        if (GUI.Button(GlobalRes.scaleByPhone(new Rect(110, 700, 420, 90)), string.Empty, myGame.btnBankStyle)) { // BUY COIN
            myGame.setMenuState(Game.MENU_STATE_IAP_MENU);
            myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
            myGame.myLastMenu = Game.MENU_STATE_ITEM_SHOP_MENU;
            return;					
        }
	    // Returns to the main menu without clearing myItemType.
	    if (GUI.Button(GlobalRes.scaleByPhone(new Rect(262, 810, 116, 116)), string.Empty, myGame.btnGameOverQuitStyle)) {
            myGame.setMenuState(Game.MENU_STATE_MAIN_MENU);
            myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
            return;					
        }

        if (myItemType!=-1) {
            // Works out the level the same way as drawItemDesc, so the button's visibility matches
            // the stars the panel shows.
            int itemLevel = 0;
            if (myItemType==ItemManager.TYPE_MAX_HP) {
                itemLevel = myGame.myUser.myMaxHP-1;
            } else {
                itemLevel = myGame.myUser.getItemLevel(myItemType);
            }
            
            // At or above ITEM_MAX_LEVEL no upgrade button is drawn at all, so a maxed item cannot
            // be bought again from here.
            if (itemLevel<GlobalRes.ITEM_MAX_LEVEL) {
                if (GUI.Button(GlobalRes.scaleByPhone(new Rect(110, 540, 420, 90)), string.Empty, myGame.btnUpgradeStyle)) {// UPGRADE
                    if (myItemType==ItemManager.TYPE_MAX_HP) {
                        // incMaxHP reports success as a bool. On success the upgrade sound plays
                        // and the panel closes back to the grid. On failure only the plain button
                        // sound plays and the panel stays open.
                        if (myGame.myUser.incMaxHP()) {
                            myGame.mySoundManager.playSound(SoundManager.TYPE_UPGRADE);
                            myItemType=-1;
                        } else {
                            myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
                        }
                    } else if (myItemType!=-1) {
                        // buyItem takes an index counted from TYPE_START_INDEX rather than the
                        // type constant. An item whose type equals TYPE_START_INDEX is bought as
                        // index 0.
                        if (myGame.myUser.buyItem(myItemType-ItemManager.TYPE_START_INDEX)) {
                            myGame.mySoundManager.playSound(SoundManager.TYPE_UPGRADE);
                            myItemType=-1;
                        } else {
                            myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Draws the panel for one selected item: its name, a current-to-next image pair or a single
    /// image, the localized description, three star slots and a close button. It does nothing for
    /// -1.
    /// </summary>
    private void drawItemDesc(int itemType) {
        if (itemType==-1) {
            return;
        }
        int itemLevel=0;
        if (itemType==ItemManager.TYPE_MAX_HP) {
            itemLevel = myGame.myUser.myMaxHP-1;
        } else {
            itemLevel = myGame.myUser.getItemLevel(itemType);
        }
        // Clamps the level so the description lookup and the image branches never get a level
        // above the maximum.
        if (itemLevel>=GlobalRes.ITEM_MAX_LEVEL) {
            itemLevel=GlobalRes.ITEM_MAX_LEVEL;
        }
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(36, 210, 568, 458)), myGame.imageShopBorder);
        if (itemType==ItemManager.TYPE_MAX_HP) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageHeartName);
            // For hearts, levels 0 and 1 share the first image. Hearts always show a single
            // centered image with no arrow, and a level above 3 draws no image.
            if (itemLevel<=1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageHeart01);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageHeart02);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageHeart03);
            }

            // The description text depends on both the type and the clamped level.
            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        } else if (itemType==ItemManager.TYPE_SPEED) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageShoeName);
            // Levels 0 and 1 show the first image, an arrow and the second image, which previews
            // the next upgrade. Level 2 shows the second to the third, and level 3 shows only the
            // final image, centered at x 240.
            if (itemLevel<=1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageShoe01);
                // The arrow at x 285 sits in the gap between the left image, which ends at 280,
                // and the right image, which starts at 360.
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageShoe02);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageShoe02);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageShoe03);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageShoe03);
            }

            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        } else if (itemType==ItemManager.TYPE_COIN_MAGNET) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageMagName);
            if (itemLevel<=1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageMag01);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageMag02);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageMag02);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageMag03);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageMag03);
            }
            
            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        } else if (itemType==ItemManager.TYPE_INVINCIBLE) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageHatName);
            // Unlike hearts, shoes and magnets, this item treats level 0 as its own case with a
            // single centered image. Levels 1 and 2 then show the current-to-next pair.
            if (itemLevel==0) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageHat01);
            } else if (itemLevel==1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageHat01);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageHat02);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageHat02);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageHat03);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageHat03);
            }

            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        } else if (itemType==ItemManager.TYPE_BOMB) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageBombName);            
            // Same level-to-image scheme as the item above: level 0 shows a single image, levels 1
            // and 2 show a pair, and level 3 shows the final image.
            if (itemLevel==0) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageBomb01);
            } else if (itemLevel==1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageBomb01);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageBomb02);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageBomb02);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageBomb03);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageBomb03);
            }
            
            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        } else if (itemType==ItemManager.TYPE_COIN_BOMB) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(136, 370, 368, 40)), myGame.imageMBName);
            // Same scheme again, with the MB images.
            if (itemLevel==0) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageMB01);
            } else if (itemLevel==1) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageMB01);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageMB02);
            } else if (itemLevel==2) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(120, 210, 160, 160)), myGame.imageMB02);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(285, 230, 80, 116)), myGame.imageTo);
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(360, 210, 160, 160)), myGame.imageMB03);
            } else if (itemLevel==3) {
                GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(240, 210, 160, 160)), myGame.imageMB03);
            }
            
            GUI.Label(GlobalRes.scaleByPhone(new Rect(60, 340, 520, 200)), LocalizationManager.getItemDesc(itemType, itemLevel), myGame.textGUIStyle);
        }
        
        // Three empty star slots are drawn first and filled stars are painted over them. Level 2,
        // for example, fills the first two slots and leaves the third empty.
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(246, 490, 36, 36)), myGame.imageStarBG);
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(288, 490, 36, 36)), myGame.imageStarBG);
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(330, 490, 36, 36)), myGame.imageStarBG);
        
        if (itemLevel>=1) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(246, 490, 36, 36)), myGame.imageStar);
        }
        if (itemLevel>=2) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(288, 490, 36, 36)), myGame.imageStar);
        }
        if (itemLevel>=3) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(330, 490, 36, 36)), myGame.imageStar);
        }
        
        // Clears the selection. The grid was already skipped in this pass, so it reappears on the
        // next GUI event. The upgrade check in OnGUI runs after this, so it sees -1 and draws no
        // button in the same pass.
        if (GUI.Button(GlobalRes.scaleByPhone(new Rect(530, 205, 78, 78)), string.Empty, myGame.btnCloseButton)) {
            myItemType=-1;
        }
    }
    
    /// <summary>
    /// Draws one grid cell at (startX, startY): the item button, a vertical column of three stars
    /// and either the price or a max marker. It also selects the item when its button is pressed.
    /// </summary>
    private int drawItem(int itemType, int startX, int startY, GUIStyle item1, GUIStyle item2, GUIStyle item3,
                         Texture image1, Texture image2, Texture image3, int price, int itemLevel) {

        GUIStyle style;
        Texture image;
        // Chooses the button look from the level: 0 or 1 uses the first set, 2 the second, and
        // anything higher the third.
        if (itemLevel<=1) {
            style = item1;
            image = image1;
        } else if (itemLevel==2) {
            style = item2;
            image = image2;
        } else {
            style = item3;
            image = image3;
        }
        if (GUI.Button(GlobalRes.scaleByPhone(new Rect(startX+50, startY, 160, 160)), string.Empty, style)) {
            // The select sound plays only when the selection actually changes.
            if (myItemType!=itemType) {
                myGame.mySoundManager.playSound(SoundManager.TYPE_SELECT);
            }
            myItemType = itemType;
        }
        // Cells are drawn only while nothing is selected, so this overlay shows only in the same
        // pass in which this cell's button was pressed.
        if (myItemType==itemType) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+50, startY, 160, 160)), image);
        }
        
        // The star column sits 15 units right of the cell, with slots 32 units apart starting 26
        // units down.
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+26, 36, 36)), myGame.imageStarBG);
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+58, 36, 36)), myGame.imageStarBG);
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+90, 36, 36)), myGame.imageStarBG);
        
        if (itemLevel>=1) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+26, 36, 36)), myGame.imageStar);
        }
        if (itemLevel>=2) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+58, 36, 36)), myGame.imageStar);
        }
        if (itemLevel>=3) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+15, startY+90, 36, 36)), myGame.imageStar);
        }
        
        // A maxed item shows the max image in place of a price. Any other level draws the price as
        // digits.
        if (itemLevel==GlobalRes.ITEM_MAX_LEVEL) {
            GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(startX+50, startY+156, 130, 44)), myGame.imagePriceMax);
        } else {
        // The price uses five fixed 28-unit slots at offsets 50, 78, 106, 134 and 162, from
        // ten-thousands down to units. Leading zero digits leave their slot blank, so the number
        // keeps its place on the right. A price of 350 leaves the first two slots empty and draws
        // 3, 5 and 0 in the last three.
        int offsetX = 50;
        if (price>=10000) {
            int digit = price/10000;
            // Each digit is a 28-unit slice of a 364-unit strip, with u = (84 + 28*digit) / 364.
            // Digit 3, for example, samples from 168/364.
            GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(startX+offsetX, startY+156, 28, 36)), myGame.imageShopPriceNumber, 
                                         new Rect((84+(digit*28))/364.0f,0,28/364.0f,1));
        }

        offsetX+=28;
        if (price>=1000) {
            int digit = (price/1000)%10;
            GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(startX+offsetX, startY+156, 28, 36)), myGame.imageShopPriceNumber, 
                                         new Rect((84+(digit*28))/364.0f,0,28/364.0f,1));
        }

        offsetX+=28;
        if (price>=100) {
            int digit = (price/100)%10;
            GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(startX+offsetX, startY+156, 28, 36)), myGame.imageShopPriceNumber, 
                                         new Rect((84+(digit*28))/364.0f,0,28/364.0f,1));
        }

        offsetX+=28;
        if (price>=10) {
            int digit = (price/10)%10;
            GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(startX+offsetX, startY+156, 28, 36)), myGame.imageShopPriceNumber, 
                                         new Rect((84+(digit*28))/364.0f,0,28/364.0f,1));
        }
        
        offsetX+=28;
        {       
            // The units digit is always drawn, so a price of 0 still shows a single 0.
            int digit = (price/1)%10;
            GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(startX+offsetX, startY+156, 28, 36)), myGame.imageShopPriceNumber, 
                                         new Rect((84+(digit*28))/364.0f,0,28/364.0f,1));
        }
        }
        return -1;
        
    }
    /// <summary>
    /// Draws the coin icon and the balance as six digits, capped at MAX_DISPLAY_COIN, with leading
    /// zeros kept. A balance of 4250 shows as 004250.
    /// </summary>
    private void drawCoin() {
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(202, 146, 48, 54)), myGame.imageShopCoin);
        
        int amount = myGame.myUser.myCoin;
        if (amount>GlobalRes.MAX_DISPLAY_COIN) {
            amount=GlobalRes.MAX_DISPLAY_COIN;
        }
        // Digit slots step 26 units while each slot is 30 wide, so neighbouring digits overlap by
        // 4 units.
        int offsetX=250;
        int digit = (amount/100000);
        // This strip holds ten equal digits, so digit d samples u from d*30/300, a tenth of the
        // strip. Digit 4, for example, starts at 0.4.
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
        offsetX += 26;
        digit = (amount/10000)%10;
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
        offsetX += 26;
        digit = (amount/1000)%10;
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
        offsetX += 26;
        digit = (amount/100)%10;
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
        offsetX += 26;
        digit = (amount/10)%10;
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
        offsetX += 26;
        // The last digit is the units, so the six slots cover hundred-thousands down to ones.
        digit = (amount)%10;
        GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(offsetX, 155, 30, 35)), 
                                     myGame.imageShopCoinNumber, 
                                     new Rect(((digit*30)/300.0f),0,30/300.0f,1));
    }
}
