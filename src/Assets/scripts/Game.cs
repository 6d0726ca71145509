/*
 * Drives one run of an endless-runner style level and the menu state around it, on a component
 * that persists across scene loads. After a level scene loads, initLevel finds the scene's manager
 * components by object name, sets them up, resets the run values and enters either the tutorial or
 * the countdown. Each frame, process steps every manager and then, in play, advances the clock,
 * timed item effects and survival speed, and checks for time-out or reaching the goal. Pickups
 * arrive through useItem and hits through getHit. A run ends in gameover or levelClear, which
 * update the User, switch the menu state (enabling a UI component and showing or hiding ads) and
 * save after a delay.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;


/// <summary>
/// Awake marks this component to survive scene loads, so these fields keep their values from the
/// menu scene into the play scene; the scene object references are re-found in initLevel each time
/// a level loads.
/// </summary>
public class Game : MonoBehaviour {

    /* Game States */
    public static int STATE_START = 1;
    /// <summary>
    /// States are plain ints compared by value; process advances clocks and checks outcomes only in
    /// STATE_PLAY, and counts down only in STATE_COUNT_DOWN.
    /// </summary>
    public static int STATE_PLAY = 2;
    public static int STATE_PAUSE = 3;
    public static int STATE_GAMEOVER = 4;
    public static int STATE_LEVEL_CLEAR = 5;
    public static int STATE_COUNT_DOWN = 6;
    public static int STATE_TUTORIAL = 7;

    /* Game Menu State */
    public static int MENU_STATE_NONE = 0;
    /// <summary>
    /// setMenuState shows ads for the main, level-completed, game-over, pause and none states, and
    /// hides them for every other state.
    /// </summary>
    public static int MENU_STATE_MAIN_MENU = 1;
    public static int MENU_STATE_LEVEL_MENU = 2;
    public static int MENU_STATE_GAMEOVER_MENU = 3;
    public static int MENU_STATE_LEVEL_COMPLETED_MENU = 4;
    public static int MENU_STATE_ITEM_SHOP_MENU = 5;
    public static int MENU_STATE_IAP_MENU = 6;
    public static int MENU_STATE_PAUSE_MENU = 7;
    public static int MENU_STATE_TUTORIAL_MENU = 8;
	public static int MENU_STATE_CHAR_SHOP_MENU = 9;

    /* Game Modes */
    public static int GAME_MODE_NORMAL = 1;
    /// <summary>
    /// In survival mode myTimeLeft never decreases, so the run can end only through getHit, and the
    /// speed modifier grows with distance.
    /// </summary>
    public static int GAME_MODE_SURVIVAL = 2;

    /* Game status */
    public int myGameState;
    public int myMenuState;
    public int myGameMode;
    public int myLevel;
    /// <summary>
    /// Seconds left in the level; it drops only outside survival, is clamped to 0 on time-out and
    /// is raised by time pickups through addTime.
    /// </summary>
    public float myTimeLeft;
    /// <summary>
    /// Grows by the frame time on every frame spent in STATE_PLAY, in every mode.
    /// </summary>
    public float myTimeUsed;
    /// <summary>
    /// Set to the user's max HP in initLevel, capped there by addHP and lowered one step per
    /// getHit.
    /// </summary>
    public int myHP;
    public float myMoveSpeed;
    /// <summary>
    /// Starts at 1 in initLevel and only rises, through processSpeedModifier in survival mode.
    /// </summary>
    public float mySpeedDistModifier = 1;
    /// <summary>
    /// Filled by LevelRes.getLevelStar from the time left when the level is cleared.
    /// </summary>
    public int myLevelStar;
    /// <summary>
    /// Seconds left before play begins; set in initLevel and reduced in process while in
    /// STATE_COUNT_DOWN.
    /// </summary>
    public float myCountDownTime;

    /// <summary>
    /// Set in startGame and cleared at the end of initLevel, so it is set only between choosing a
    /// level and finishing its setup.
    /// </summary>
    public bool myCameraFreezeFlag;

    /// <summary>
    /// Cleared at the start of initLevel; while it is set, OnApplicationPause does not pause the
    /// run.
    /// </summary>
    public bool myLoadingLevel;

    /* Line Shift*/
    public float myAddItemCenterLine;
    public float myOldAddItemCenterLine;
    public float myNextShiftLineDistance;
    public float myCurrShiftLineDistance;

    /* Speed shoe Effects */
    public int myItemType;
    /// <summary>
    /// Seconds left on the active timed effect; process ends the effect when this reaches 0.
    /// </summary>
    public float myItemTimeLeft;

    /* Pause Game */
    public bool myPauseFlag;
    /// <summary>
    /// resume sets this to 2 and each played frame lowers it by one, so it is nonzero only for the
    /// first two play frames after a resume.
    /// </summary>
    public int myResumeCount;

    /* Game Objects */
    public User myUser;
    public ItemManager myItemManager;
    public FloorManager myFloorManager;
    public WallManager myLeftWallManager;
    public WallManager myRightWallManager;
    public ObstacleManager myObstacleManager;
    public DecorationManager myLeftDecorationManager;
    public DecorationManager myRightDecorationManager;
    public MainChar myMainChar;
    public SoundManager mySoundManager;
    public ApplicationLogin myApplicationLogin;

    public GameObject UIGameOver;
    public GameObject UIPauseGame;
    public GameObject UILevelClearMenu;
    public UIGameOver myUIGameOver;
    public UIPauseGameMenu myUIPauseGameMenu;
    public UILevelClearMenu myUILevelClearMenu;
    public UITutorialMenu myUITutorialMenu;

    public int myLastMenu;








    /* Textures */
    public GUIStyle textSmallGUIStyle;
    public GUIStyle textBigGUIStyle;
    public GUIStyle textGUIStyle;


    /* Main Menu Textures and Styles */
    public GUIStyle btnStyle;
    public GUIStyle btnGameCenterStyle;
    public Texture imageLogo;
    public Texture imageLogoSmall;

    public GUIStyle btnTap;
    public GUIStyle btnCharShop;

    public GUIStyle btnCancelStyle;
    public GUIStyle btnStartStyle;

    public GUIStyle btnStage1Style;
    public GUIStyle btnPrevStyle;
    /// <summary>
    /// The initializer only gives a default length; a serialized array set in the inspector
    /// replaces it.
    /// </summary>
    public Texture[] imageStageNumber = new Texture[20];
    public Texture[] imageStageNumberLocked = new Texture[20];
    public Texture imageStageText1;
    public Texture imageStageText2;
    public Texture imageStageText3;
    public Texture imageStageText4;
    public Texture imageStageText5;
    public Texture imageStageTextLocked;
    public Texture imageStageLocked;
    public Texture imageStarBG;
    public Texture imageStar;
    public Texture imageArcade;
    public Texture imageBest;
    public Texture imageTotal;
    public Texture imageMeter;

    public Texture imagePageIndicatorBG;
    public Texture imagePageIndicator;


	/* Pause Menu*/
    public GUIStyle btnPauseStyle;
    public GUIStyle btnJumpStyle;
    public GUIStyle btnHomeStyle;


    /* Game Screen Status Textures */
    public Texture imageHeartBG;
    public Texture imageHeart;
    public Texture imageCoin;
    public Texture imageTimeWindow;
    public Texture imageDistanceWindow;
    public Texture imageTime;
    public Texture[] imageTimeNumber = new Texture[10];

    public Texture imageNewCoinNumber;
    public Texture[] imageCoinNumber = new Texture[10];
    public Texture imageDistanceNumber;

    public Texture imageDistanceBarBG;
    public Texture imageDistanceBarBG2;
    public Texture imageDistanceBar;

    /* Pause Menu Textures and Styles */
    public Texture imageControl;
    public GUIStyle btnControlTap;
    public GUIStyle btnControlFlick;
    public GUIStyle btnResumeStyle;
    public GUIStyle btnRestartStyle;
    public GUIStyle btnQuitStyle;
    public GUIStyle btnYesStyle;
    public GUIStyle btnNoStyle;
    public GUIStyle btnOnStyle;
    public GUIStyle btnOffStyle;
    public GUIStyle btnHelpStyle;

    public Texture imageSound;

    public Texture imageDimmedBG;
    public Texture imageSure;
    public Texture imagePauseBG;
    public Texture imagePauseWindow;

    /* Item Shop Menu Textures and Styles */
    public Texture imageShopTitle;
    public GUIStyle btnUpgradeStyle;
	public GUIStyle btnBankStyle;
    public Texture imageShopBorder;
    public Texture imageShopCoin;
    public Texture imageShopCoinNumber;
    public Texture imageShopPriceNumber;
    public GUIStyle btnCloseButton;

    public Texture imageShopBG;
    public GUIStyle btnHeart01Style;
    public Texture imageHeart01;
    public GUIStyle btnHeart02Style;
    public Texture imageHeart02;
    public GUIStyle btnHeart03Style;
    public Texture imageHeart03;
    public Texture imageHeartName;
    public GUIStyle btnShoe01Style;
    public Texture imageShoe01;
    public GUIStyle btnShoe02Style;
    public Texture imageShoe02;
    public GUIStyle btnShoe03Style;
    public Texture imageShoe03;
    public Texture imageShoeName;
    public GUIStyle btnMag01Style;
    public Texture imageMag01;
    public GUIStyle btnMag02Style;
    public Texture imageMag02;
    public GUIStyle btnMag03Style;
    public Texture imageMag03;
    public Texture imageMagName;
    public GUIStyle btnHat01Style;
    public Texture imageHat01;
    public GUIStyle btnHat02Style;
    public Texture imageHat02;
    public GUIStyle btnHat03Style;
    public Texture imageHat03;
    public Texture imageHatName;
    public GUIStyle btnBomb01Style;
    public Texture imageBomb01;
    public GUIStyle btnBomb02Style;
    public Texture imageBomb02;
    public GUIStyle btnBomb03Style;
    public Texture imageBomb03;
    public Texture imageBombName;
    public GUIStyle btnMB01Style;
    public Texture imageMB01;
    public GUIStyle btnMB02Style;
    public Texture imageMB02;
    public GUIStyle btnMB03Style;
    public Texture imageMB03;
    public Texture imageMBName;

    public Texture imagePrice1000;
    public Texture imagePrice3000;
    public Texture imagePrice5000;
    public Texture imagePrice10000;
    public Texture imagePriceMax;
    public Texture imageTo;

    public Texture imageIAP;
    public Texture imageCharShopTitle;
    public GUIStyle btnHead;
    public GUIStyle btnBody;
    public GUIStyle btnEquip;
    public GUIStyle btnBuy;
    public Texture imageCharShopDialog;

    /* IAP Menu Textures and Styles */
    public Texture imageIAPTitle;
    public Texture imageIAPWindow;
    public GUIStyle btnIAPStyle01;
    public Texture imageIAP01;
    public GUIStyle btnIAPStyle02;
    public Texture imageIAP02;
    public GUIStyle btnIAPStyle03;
    public Texture imageIAP03;
    public GUIStyle btnIAPStyle04;
    public Texture imageIAP04;
    public GUIStyle btnIAPStyle05;
    public Texture imageIAP05;
    public GUIStyle btnIAPAllUpgradeStyle;
    public Texture imageIAPAllUpgrade;

    /* Game Over And Goal Shared Textures */
    public Texture imageCircleBG;

    /* Game Over Textures and Styles */
    public Texture imageFailed;
    public Texture imageTimeOut;
    public GUIStyle btnRetry;
    public GUIStyle btnGameOverQuitStyle;
    public GUIStyle btnGameOverShopStyle;
    public Texture imageGameOver;

    public Texture imageYouMadeIt;
    public Texture imageDistanceNumberBig;
    public Texture imageDistanceM;


    /* Level Clear Textures and Styles */
    public GUIStyle btnNextStyle;
    public Texture imageLevelComplete;
    public Texture imageTimeLeft;
    public Texture imageBonus;
    public Texture imageBestRecord;
    public Texture imageCurrRecord;
    public Texture imageNewRecord;
    public GUIStyle btnNextStageStyle;

    public Texture imageClearStarBG;
    public Texture imageClearStar;


    public GUIStyle btnTutorialSkipStyle;
    public GUIStyle btnTutorialNextStyle;
    public GUIStyle btnTutorialStartStyle;
    public Texture imageTutorial01a;
    public Texture imageTutorial02a;
    public Texture imageTutorial03a;
    public Texture imageTutorial03b;
    public Texture imageTutorial04a;
    public Texture imageTutorial05a;

    public Texture imageTutorial01a_jp;
    public Texture imageTutorial02a_jp;
    public Texture imageTutorial03a_jp;
    public Texture imageTutorial04a_jp;
    public Texture imageTutorial05a_jp;

    /// <summary>
    /// Each array has one slot more than its count, so indexes 0 through the count are all valid.
    /// </summary>
    public GUIStyle[] btnHeadPartArray = new GUIStyle[GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT+1];
    public GUIStyle[] btnHeadPartBArray = new GUIStyle[GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT+1];
    public GUIStyle[] btnBodyPartArray = new GUIStyle[GlobalRes.MAIN_CHAR_COUNT+1];
    public Texture[] imageHeadPartArray = new Texture[GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT+1];
    public Texture[] imageBodyPartArray = new Texture[GlobalRes.MAIN_CHAR_COUNT+1];

    public GUIStyle btnHouseAdsClose;
    /// <summary>
    /// Filled in Start by looking up the shader by name.
    /// </summary>
    public Shader myTransparent;

    /* Game's Functions */
    void Start() {

        /* for GameCenter */
        if (GameCenterBinding.isGameCenterAvailable()){
            Debug.Log("GameCenterAvailable");

            GameCenterBinding.authenticateLocalPlayer();
        }else{
            Debug.Log("NOT GameCenterAvailable");
        }

        // Entering the main menu state also shows ads through setMenuState.
        setMenuState(MENU_STATE_MAIN_MENU);
        myTransparent = Shader.Find("Transparent/Diffuse");

    }

    /// <summary>
    /// Awake runs before Start. Screens 320 pixels wide or narrower get the small text style, so a
    /// 320-wide screen uses the small style and a 640-wide screen the big one.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(this);

        if (Screen.width <= 320) {
            textGUIStyle = textSmallGUIStyle;
        } else {
            textGUIStyle = textBigGUIStyle;
        }
    }

    //! The application has paused!
    public void OnApplicationPause(bool pause) {
        // A run is paused only in scene index 1 and when no level is loading. In play the pause
        // menu also opens unless the tutorial menu is up; during the countdown only the flags are
        // paused, without a menu. Music is paused in every case.
        if (pause) {
            Debug.Log("pause");

            if (myGameState == STATE_PLAY && Application.loadedLevel == 1 && !myLoadingLevel) {
                this.pause();
                if (myMenuState != MENU_STATE_TUTORIAL_MENU) {
                    setMenuState(MENU_STATE_PAUSE_MENU);
                }
            } else if (myGameState == STATE_COUNT_DOWN && Application.loadedLevel == 1 && !myLoadingLevel) {
                this.pause();
            }

            
            mySoundManager.pauseMusic();
        } else {
            //resume
            Debug.Log("resume");
            // Login is restarted each time the application returns to the foreground.
            myApplicationLogin.startLogin();

            // During the countdown, clearing only the flag lets the countdown continue while the
            // character stays paused; the resume() call at the end of the countdown releases it.
            if (myGameState == STATE_COUNT_DOWN && Application.loadedLevel == 1) {
                myPauseFlag = false;
            } else if (myMenuState == MENU_STATE_PAUSE_MENU) {
                // Music is paused again so that it stays silent while the pause menu is open.
                mySoundManager.pauseMusic();
            }
        }
    }

    /* Game Status Functions */
    public void reset() {
        // Only the state changes here; the timers, HP and item fields are reset in initLevel.
        myGameState = STATE_START;
    }

    /// <summary>
    /// Every manager and the character are stepped before the pause check, so they still receive
    /// their per-frame call while the run is paused and decide for themselves what to do.
    /// </summary>
    public void process() {
        myLeftDecorationManager.process();
        myRightDecorationManager.process();
        myLeftWallManager.process();
        myRightWallManager.process();
        myFloorManager.process();
        myObstacleManager.process();
        myItemManager.process();
        myFloorManager.process();
        myMainChar.process();

        processShiftLine();

        /* Pause Controls */
        if (myPauseFlag) {
            // When paused, nothing below runs: the countdown, the clocks, item timers and outcome
            // checks all stay frozen.
            return;
        }


        /* Count Down Controls*/
        if (myGameState == STATE_COUNT_DOWN) {
            // One tick sound plays each time the countdown crosses a whole second; for example,
            // going from 3.2 to 2.9 gives floors 3 and 2, so a tick plays. At 0 or below, play
            // begins, music and the start sound play, and resume() releases the character.
            float oldTime = myCountDownTime;
            myCountDownTime -= Time.deltaTime;
            if (myCountDownTime <= 0) {
                myGameState = STATE_PLAY;
                // Collects garbage at the moment play begins, as initLevel also does at its end.
                System.GC.Collect();
                mySoundManager.playGameMusic();

                mySoundManager.playSound(SoundManager.TYPE_START);
                resume();
            } else {
                if (Mathf.Floor(oldTime) > Mathf.Floor(myCountDownTime)) {
                    mySoundManager.playSound(SoundManager.TYPE_COUNT_DOWN);
                }
            }
        }

        // The countdown above may have just switched to STATE_PLAY, so the first play frame runs
        // in that same call.
        if (myGameState != STATE_PLAY) {
            return;
        }

        /* Dampen from Resume */
        if (myResumeCount > 0) {
            // Lowered before the clocks, and only on play frames.
            myResumeCount--;
        }

        /* Time and Distance updates */
        float old_time = myTimeLeft;
        // old_time keeps the pre-frame value for the whole-second tick check further down.
        myTimeUsed += Time.deltaTime;
        if (myGameMode != GAME_MODE_SURVIVAL) {
            myTimeLeft -= Time.deltaTime;
        }

        /* Item effect timer*/
        if (myItemTimeLeft > 0) {
            float timeBefore = myItemTimeLeft;
            myItemTimeLeft -= Time.deltaTime;
            // cancelItemEffect must run before myItemType is cleared, because it switches on
            // myItemType to restore the normal speed after a speed effect.
            if (myItemTimeLeft <= 0) {
                myItemTimeLeft = 0;
                cancelItemEffect();
                myItemType = 0;
            } else {
                /* count down sound effect */
                if (myItemTimeLeft < 3.5f) {
                    if (myItemType == ItemManager.TYPE_INVINCIBLE || myItemType == ItemManager.TYPE_COIN_MAGNET || myItemType == ItemManager.TYPE_SPEED) {
                        if (Mathf.Floor(timeBefore) > Mathf.Floor(myItemTimeLeft)) {
                            mySoundManager.playSound(SoundManager.TYPE_EFFECT_COUNT_DOWN);
                        }
                    }
                }
            }
        }

        /* gameover */
        if (myGameMode != GAME_MODE_SURVIVAL) {
            // Time running out ends the run only while the character is still farther than
            // GOAL_DISTANCE_RANGE from the goal. Within that range the time stays at 0 and the run
            // continues until the distance left reaches 0.
            if (myTimeLeft <= 0) {
                myTimeLeft = 0;
                if (getDistanceLeft() > GlobalRes.GOAL_DISTANCE_RANGE) {
                    gameover();
                    // Normal mode always plays the time-out animation; in other modes the win
                    // animation plays if the user has just set a new record.
                    if (myGameMode == GAME_MODE_NORMAL) {
                        myMainChar.playTimeOut();
                    } else if (myUser.myNewRecord) {
                        myMainChar.playWin();
                    } else {
                        myMainChar.playTimeOut();
                    }
                    return;
                }
            } else {
                /* count down sound effect */
                if (myTimeLeft < 5.5) {
                    if (Mathf.Floor(old_time) > Mathf.Floor(myTimeLeft)) {
                        mySoundManager.playSound(SoundManager.TYPE_TIME_OUT_COUNT_DOWN);
                    }
                }
            }
        }

        /* level cleared */
        if (myGameMode == GAME_MODE_NORMAL && getDistanceLeft() == 0) {
            myMainChar.playWin();
            levelClear();
        }

        /* extra speed modifier in survival */
        processSpeedModifier();

    }

    private void processShiftLine() {
    }

    private float randomizeCenterLine() {
        int value = GlobalRes.m_rand.Next()%2 + 1;
        if (GlobalRes.m_rand.Next() % 2 == 0) {
            value = -value;
        }
        return value * GlobalRes.MOVE_STEP;
    }

    /// <summary>
    /// The target modifier rises in whole steps of distance, through integer division. For example,
    /// after 2.5 steps of distance multi is 2 and the target is 1 + 2·INC. The current value then
    /// climbs by INC per second until it reaches the target, so each step takes one second to
    /// reach.
    /// </summary>
    private void processSpeedModifier() {
        if (myGameMode != GAME_MODE_SURVIVAL) {
            return;
        }

        int multi = getDistanceMoved() / GlobalRes.SURVIVAL_SPEED_DISTANCE;
        float newModifier = 1f + GlobalRes.SURVIVAL_SPEED_MODIFIER_INC * multi;
        if (newModifier > mySpeedDistModifier) {
            mySpeedDistModifier += Time.deltaTime * GlobalRes.SURVIVAL_SPEED_MODIFIER_INC;
            if (mySpeedDistModifier > newModifier) {
                mySpeedDistModifier = newModifier;
            }
        }
    }

    /// <summary>
    /// pause and resume keep the flag and the character in step; initLevel calls pause and then
    /// clears only the flag.
    /// </summary>
    public void pause() {
        myPauseFlag = true;
        myMainChar.pause();
    }

    public void resume() {
        myPauseFlag = false;
        // resume also arms the two-frame resume counter that process lowers.
        myResumeCount = 2;
        myMainChar.resume();
    }

    public void setGameMode(int gameMode) {
        myGameMode = gameMode;
    }

    /// <summary>
    /// Only the pause, game-over, level-completed and tutorial states enable a UI component, and
    /// this method never disables one. Game over and level completed also stop the music. Those
    /// four states need their UI references, which initLevel fills.
    /// </summary>
    public void setMenuState(int s) {
        myMenuState = s;
        if (myMenuState == MENU_STATE_MAIN_MENU || 
            myMenuState == MENU_STATE_LEVEL_COMPLETED_MENU || 
            myMenuState == MENU_STATE_GAMEOVER_MENU || 
            myMenuState == MENU_STATE_PAUSE_MENU ||
			myMenuState == MENU_STATE_NONE) {
            AdvertisementManager.showAds();
        } else {
            AdvertisementManager.hideAds();
        }

        if (myMenuState == MENU_STATE_PAUSE_MENU) {
            myUIPauseGameMenu.enabled = true;
        } else if (myMenuState == MENU_STATE_GAMEOVER_MENU) {
            myUIGameOver.enabled = true;
            mySoundManager.stopMusic();
        } else if (myMenuState == MENU_STATE_LEVEL_COMPLETED_MENU) {
            myUILevelClearMenu.enabled = true;
            mySoundManager.stopMusic();
        } else if (myMenuState == MENU_STATE_TUTORIAL_MENU) {
            myUITutorialMenu.enabled = true;
        }
    }


    /* Level Management Functions */
    public void startGame(int level) {
        // Only records the level and freezes the camera and pause flag; initLevel resets the run
        // itself and clears these flags.
        myLevel = level;
        myCameraFreezeFlag = true;
        myPauseFlag = true;

        myAddItemCenterLine = 0;
        myOldAddItemCenterLine = 0;
    }

    public void retryGame() {
        startGame(myLevel);
    }

    public void nextLevel() {
        // At the last level the counter stays put, so the same level starts again.
        if (myLevel < LevelRes.LEVEL_COUNT) {
            myLevel++;
        }
        startGame(myLevel);
    }

    /// <summary>
    /// For each pickup, myPara1 holds its amount, duration or radius. Timed effects first call
    /// cancelItemEffect while myItemType still holds the old effect, so only one timed effect is
    /// active at a time. Bombs leave any active timed effect running.
    /// </summary>
    public void useItem(Item item) {

        switch (item.myType) {
            case ItemManager.TYPE_MONEY:
                myUser.addCoin(item.myPara1);
                mySoundManager.playSound(SoundManager.TYPE_GET_COIN);
                break;
            case ItemManager.TYPE_DIAMOND:
                myUser.addCoin(item.myPara1);
                mySoundManager.playSound(SoundManager.TYPE_GET_GEM);
                break;
            case ItemManager.TYPE_HEALTH:
                addHP(item.myPara1);
                mySoundManager.playSound(SoundManager.TYPE_GET_HEALTH);
                break;
            case ItemManager.TYPE_TIME:
                addTime(item.myPara1);
                mySoundManager.playSound(SoundManager.TYPE_GET_TIME);
                break;
            case ItemManager.TYPE_SPEED:
                cancelItemEffect();
                myMainChar.addShoeEffect(item.myPara1);
                // myPara2 is a percentage of the level's base speed, and myPara1 is the duration;
                // for example, 150 gives a modifier of 1.5 for myPara1 seconds. setSpeed also
                // starts the item timer.
                setSpeed(((float)item.myPara2) / 100, item.myPara1);
                myItemType = item.myType;
                mySoundManager.playEffectLoopSound(SoundManager.TYPE_SPEED);
                break;
            case ItemManager.TYPE_INVINCIBLE:
                cancelItemEffect();
                myMainChar.addInvincibleEffect(item.myPara1);
                myItemTimeLeft = item.myPara1;
                myItemType = item.myType;
                mySoundManager.playEffectLoopSound(SoundManager.TYPE_INVINCIBLE);
                break;
            case ItemManager.TYPE_COIN_MAGNET:
                cancelItemEffect();
                myMainChar.addMagnetEffect(item.myPara1);
                myItemTimeLeft = item.myPara1;
                myItemType = item.myType;
                mySoundManager.playEffectLoopSound(SoundManager.TYPE_MAGNET);
                break;
            case ItemManager.TYPE_COIN_BOMB:
                myMainChar.addCoinBombEffect(item.mySubType);
                // Diamonds are spawned at the obstacles' positions before clearObstacle knocks
                // those same obstacles away.
                turnObstacleToCoin(item);
                clearObstacle(item);
                mySoundManager.playSound(SoundManager.TYPE_USE_COIN_BOMB);
                break;
            case ItemManager.TYPE_BOMB:
                myMainChar.addBombEffect(item.mySubType);
                clearObstacle(item);
                mySoundManager.playSound(SoundManager.TYPE_USE_BOMB);
                break;

        }

    }

    /// <summary>
    /// Only the speed effect changed a stored value (myMoveSpeed), so only it needs an explicit
    /// revert. The invincible, magnet and shoe visuals and the loop sound are removed whatever type
    /// is active. myItemType is not cleared here; callers such as resetItem do that.
    /// </summary>
    public void cancelItemEffect() {
        switch (myItemType) {
            case ItemManager.TYPE_SPEED:
                setSpeed(1f, 0);
                myMainChar.playNextAnimation(MainChar.ANIM_RUN_INDEX, MainChar.ANIM_SLIDE, 0.1f);
                break;
        }

        mySoundManager.stopEffectLoopSound();
        myMainChar.removeInvincibleEffect();
        myMainChar.removeMagnetEffect();
        myMainChar.removeShoeEffect();
    }

    public void resetItem() {
        cancelItemEffect();
        myItemType = 0;
    }

    /// <summary>
    /// Obstacles within myPara1 world units of the character, measured in 3D, are marked collided,
    /// and each spawns a diamond of the bomb's subtype at its own position. Iteration runs from the
    /// last active obstacle down to the first.
    /// </summary>
    public void turnObstacleToCoin(Item bomb) {
        int radius = bomb.myPara1;

        for (int i = myObstacleManager.myItemCount - 1; i >= 0; i--) {
            Item item = myObstacleManager.myItemArray[i];
            if (Vector3.Distance(item.myGameObject.transform.position, myMainChar.transform.position) > radius) {
                continue;
            }

            item.myCollided = true;
            myItemManager.addItem(ItemManager.TYPE_DIAMOND, bomb.mySubType, GlobalRes.getItemPara1(ItemManager.TYPE_DIAMOND, bomb.mySubType), 0, 1, new Vector3(item.myGameObject.transform.position.x, item.myGameObject.transform.position.y, item.myGameObject.transform.position.z));
        }
    }

    /// <summary>
    /// Every obstacle within the radius is marked collided. Furniture types are thrown by physics
    /// and people types play a fall animation; both then fade. Any other obstacle type is only
    /// marked.
    /// </summary>
    public void clearObstacle(Item bomb) {
        int radius = bomb.myPara1;

        for (int i = myObstacleManager.myItemCount - 1; i >= 0; i--) {
            Item item = myObstacleManager.myItemArray[i];
            if (Vector3.Distance(item.myGameObject.transform.position, myMainChar.transform.position) > radius) {
                continue;
            }

            item.myCollided = true;
            if (item.myType == ObstacleManager.TYPE_OBSTACLE_CHAIR || item.myType == ObstacleManager.TYPE_OBSTACLE_BIN || item.myType == ObstacleManager.TYPE_OBSTACLE_DRAWER || item.myType == ObstacleManager.TYPE_OBSTACLE_BOX) {
                float force = GlobalRes.BOMB_FORCE;
                // The push points away from the character on the ground plane and then gets an
                // equal upward part. For example, an obstacle at x=1 beside a character at x=0
                // gets the direction (1,0,0), which becomes (F,F,0) for BOMB_FORCE F; applying it
                // 0.1 off-centre in x also spins the object.
                Vector3 dir = new Vector3(item.myGameObject.transform.position.x - myMainChar.transform.position.x, 0, item.myGameObject.transform.position.z - myMainChar.transform.position.z);
                dir.Normalize();
                dir *= force;
                dir.y = force;
                Vector3 pos = new Vector3(0.1f, 0, 0);

                item.myGameObject.rigidbody.isKinematic = false;
                item.myGameObject.rigidbody.AddForceAtPosition(dir, item.myGameObject.transform.position + pos, ForceMode.Impulse);
                item.startFade();
            } else if (item.myType == ObstacleManager.TYPE_OBSTACLE_GUY || item.myType == ObstacleManager.TYPE_OBSTACLE_LADY) {
                item.getAnim();
                // A y rotation strictly between 0 and 180 degrees plays the forward fall; every
                // other angle, including exactly 0 and 180, plays the backward fall.
                if (item.myGameObject.transform.eulerAngles.y > 0 && (item.myGameObject.transform.eulerAngles.y < 180)) {
                    item.myAnim.Play(ObstacleManager.ANIM_FALL_FRONT);
                } else {
                    item.myAnim.Play(ObstacleManager.ANIM_FALL_BACK);
                }
                item.startFade();
            }
        }
    }

    /// <summary>
    /// The speed is always the level's base speed times mod, never the current speed times mod. The
    /// duration also becomes the item timer, so setSpeed(1f, 0) both restores the speed and zeroes
    /// the timer.
    /// </summary>
    public void setSpeed(float mod, float duration) {
        myMoveSpeed = GlobalRes.getMoveSpeed(myLevel) * mod;
        myItemTimeLeft = duration;
    }

    /// <summary>
    /// Must run once the level scene is loaded. Each lookup uses an exact object name, and if an
    /// object is missing the previous reference is kept. myMainChar.init is called without that
    /// check, so a missing MainChar with no earlier reference throws.
    /// </summary>
    public void initLevel() {
        myLoadingLevel = false;
        EtceteraAndroid.hideProgressDialog();

        GameObject itemManagerObject = GameObject.Find("ItemManager");
        if (itemManagerObject) {
            myItemManager = (ItemManager)itemManagerObject.GetComponent("ItemManager");
        }

        GameObject floorManagerObject = GameObject.Find("FloorManager");
        if (floorManagerObject) {
            myFloorManager = (FloorManager)floorManagerObject.GetComponent("FloorManager");
        }

        GameObject mainCharObject = GameObject.Find("MainChar");
        if (mainCharObject) {
            myMainChar = (MainChar)mainCharObject.GetComponent("MainChar");
        }

        myMainChar.init();

        GameObject leftWallManagerObject = GameObject.Find("LeftWallManager");
        if (leftWallManagerObject) {
            myLeftWallManager = (WallManager)leftWallManagerObject.GetComponent("WallManager");
        }

        GameObject rightWallManagerObject = GameObject.Find("RightWallManager");
        if (rightWallManagerObject) {
            myRightWallManager = (WallManager)rightWallManagerObject.GetComponent("WallManager");
        }

        GameObject obstacleManagerObject = GameObject.Find("ObstacleManager");
        if (obstacleManagerObject) {
            myObstacleManager = (ObstacleManager)obstacleManagerObject.GetComponent("ObstacleManager");
        }

        GameObject leftDecorationManagerObject = GameObject.Find("LeftDecorationManager");
        if (leftDecorationManagerObject) {
            myLeftDecorationManager = (DecorationManager)leftDecorationManagerObject.GetComponent("DecorationManager");
        }
        GameObject rightDecorationManagerObject = GameObject.Find("RightDecorationManager");
        if (rightDecorationManagerObject) {
            myRightDecorationManager = (DecorationManager)rightDecorationManagerObject.GetComponent("DecorationManager");
        }

        GameObject uiPauseObject = GameObject.Find("UIPauseGame");
        if (uiPauseObject) {
            myUIPauseGameMenu = (UIPauseGameMenu)uiPauseObject.GetComponent("UIPauseGameMenu");
        }

        GameObject uiGameOverObject = GameObject.Find("UIGameOver");
        if (uiGameOverObject) {
            myUIGameOver = (UIGameOver)uiGameOverObject.GetComponent("UIGameOver");
        }

        GameObject uiLevelClearObject = GameObject.Find("UILevelClearMenu");
        if (uiLevelClearObject) {
            myUILevelClearMenu = (UILevelClearMenu)uiLevelClearObject.GetComponent("UILevelClearMenu");
        }

        GameObject uiTutorialObject = GameObject.Find("UITutorialMenu");
        if (uiTutorialObject) {
            myUITutorialMenu = (UITutorialMenu)uiTutorialObject.GetComponent("UITutorialMenu");
        }

        myFloorManager.initFloor(44, 4);
        myLeftWallManager.initWall(20, 4, WallManager.WALL_TYPE_LEFT);
        myRightWallManager.initWall(20, 4, WallManager.WALL_TYPE_RIGHT);
        myObstacleManager.initObstacle(30, 3);
        myLeftDecorationManager.initDecoration(20, 3, DecorationManager.DECORATION_TYPE_LEFT);
        myRightDecorationManager.initDecoration(20, 3, DecorationManager.DECORATION_TYPE_RIGHT);
        myItemManager.initLevel(15, 3);

        
        // pause() stops the character and then the flag alone is cleared, so process runs the
        // countdown while the character stays paused until resume() at the countdown's end.
        pause();
        myPauseFlag = false;
        myCountDownTime = GlobalRes.COUNT_DOWN_TIME;
        // A first game goes to the tutorial, where process neither counts down nor plays;
        // endTutorial later moves on to the countdown.
        if (myUser.myFirstGame) {
            myGameState = STATE_TUTORIAL;
        } else {
            myGameState = STATE_COUNT_DOWN;
        }



        // Base speed, time and HP are reset per level; HP starts at the user's current max.
        myMoveSpeed = GlobalRes.getMoveSpeed(myLevel);
        mySpeedDistModifier = 1f;
        myTimeLeft = LevelRes.getLevelTime(myLevel);
        myTimeUsed = 0;
        myHP = myUser.myMaxHP;

        myItemType = 0;

        myNextShiftLineDistance = GlobalRes.SHIFT_LINE_DISTANCE;

        // The tutorial path hides ads through setMenuState; the countdown path shows ads without
        // changing the menu state.
        if (myGameState == STATE_TUTORIAL) {
            setMenuState(Game.MENU_STATE_TUTORIAL_MENU);

        } else {
            AdvertisementManager.showAds();
        }


        myCameraFreezeFlag = false;
        System.GC.Collect();
    }

    /// <summary>
    /// Normal mode shows the game-over menu. Survival first stores the distance reached and then
    /// shows the level-completed menu. In both modes the distance is added to the user's total and
    /// saved two seconds later.
    /// </summary>
    public void gameover() {
        myGameState = STATE_GAMEOVER;
        cancelItemEffect();
        if (myGameMode == GAME_MODE_NORMAL) {
            setMenuState(MENU_STATE_GAMEOVER_MENU);
        } else if (myGameMode == GAME_MODE_SURVIVAL) {
            myUser.updateSurvivalLevel(myLevel, getDistanceMoved());
            setMenuState(MENU_STATE_LEVEL_COMPLETED_MENU);
        }

        myUser.myTotalDistance += getDistanceMoved();

        StartCoroutine(delaySaveData(2.0f));
        sendScoreToGameCenter();
    }

    public void sendScoreToGameCenter() {
        if (myGameMode != GAME_MODE_SURVIVAL) {
            return;
        }

        // With P levels per page, levels 1 to P are stage 1, levels P+1 to 2P are stage 2, and so
        // on; for example, with P of 10, level 23 gives 1 + 22/10 = 3. The leaderboard array is
        // indexed from 0, hence stage-1.
        int stage = 1 + (myLevel - 1) / LevelRes.PAGE_LEVEL_COUNT;
        GameCenterBinding.reportScore(myUser.getSurvivalStageDistance(stage), GlobalRes.GAME_CENTER_LEADERBOARD[stage-1]);
    }

    public void levelClear() {
        myGameState = STATE_LEVEL_CLEAR;
        setMenuState(MENU_STATE_LEVEL_COMPLETED_MENU);
        cancelItemEffect();
        // Stars come from the time left at the moment of clearing; only normal mode records the
        // cleared level.
        myLevelStar = LevelRes.getLevelStar(myLevel, myTimeLeft);
        if (myGameMode == GAME_MODE_NORMAL) {
            myUser.updateClearLevel(myLevel, myLevelStar);
        }

        myUser.myTotalDistance += getDistanceMoved();

        StartCoroutine(delaySaveData(2.0f));
    }

    /// <summary>
    /// Runs as a coroutine on this object, which persists across scene loads, so a scene change
    /// during the delay does not stop the save.
    /// </summary>
    IEnumerator delaySaveData(float delay) {
        yield return new WaitForSeconds(delay);
        myUser.saveData();
    }

    /// <summary>
    /// Healing is capped at the user's max HP, so any excess is dropped.
    /// </summary>
    public void addHP(int hp) {
        myHP += hp;

        if (myHP > myUser.myMaxHP) {
            myHP = myUser.myMaxHP;
        }
    }

    public void addTime(int time) {
        myTimeLeft += time;
    }

    /// <summary>
    /// Each hit removes one HP. The result is true only when this hit ended the run, by calling
    /// gameover.
    /// </summary>
    public bool getHit() {
        myHP--;
        if (myHP <= 0) {
            gameover();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Without a character, 99999 is returned, so the time-out check sees the goal as far away.
    /// Otherwise the distance is the level length minus the distance travelled along z: a character
    /// 120 units past the start of a 500-unit level has 380 left. Values below 0 clamp to 0, and
    /// the result is truncated.
    /// </summary>
    public int getDistanceLeft() {
        if (!myMainChar) {
            return 99999;
        }



        float distanceLeft = myMainChar.transform.position.z - GlobalRes.CHAR_START_POS;
        distanceLeft = LevelRes.getLevelLength(myLevel) - distanceLeft;
        if (distanceLeft < 0) {
            distanceLeft = 0;
        }

        return (int)distanceLeft;
    }

    /// <summary>
    /// The distance travelled along z from the start position, truncated to a whole number.
    /// </summary>
    public int getDistanceMoved() {
        float distanceMove = myMainChar.transform.position.z - GlobalRes.CHAR_START_POS;
        return (int)distanceMove;
    }

    /// <summary>
    /// The countdown time was already set by initLevel. The first-game flag is saved at once, so
    /// the tutorial does not return even if the run is left early.
    /// </summary>
    public void endTutorial() {
        myGameState = STATE_COUNT_DOWN;
        setMenuState(MENU_STATE_NONE);
        myUser.setFirstGame(false);
        myUser.saveData();

    }


    /// <summary>
    /// The billing service is stopped when the application quits.
    /// </summary>
    void OnApplicationQuit() {
        IABAndroid.stopBillingService();
    }
}
