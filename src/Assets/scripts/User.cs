/*
 * Keeps the player's coins, upgrades, unlocked outfits, per-level stars and distances, and
 * settings in memory, and stores them as integer PlayerPrefs keys. Awake must run first because it
 * allocates the arrays that loadData fills. Purchases, equipping and control changes call saveData
 * straight away. addCoin, updateClearLevel, updateSurvivalLevel, setSound and setFirstGame change
 * memory only, so they rely on a later saveData. Each save also reports the coin and distance
 * totals to Game Center before flushing.
 */
using UnityEngine;

public class User : MonoBehaviour {

	public int myCoin;
	public int myClearLevel;
	public int myTotalDistance;
	public int[] myItemLevel;
	public int[] myLevelStar;
	public int[] myLevelDistance;
	public int[] myMainCharHeadItem;
	public int myCurrMainCharHeadItem;

	public int[] myMainChar;
	public int myCurrMainChar;

	public int mySound; //1=ON, 2=BGM ONLY, 0=OFF
	
	public int myMaxHP = 1;
	public static int CONTROL_SWIPE = 1;
	public static int CONTROL_BUTTON = 2;
	/// <summary>
	/// Starts as swipe, and loadData falls back to swipe whenever the stored value is 0.
	/// </summary>
	public int myControlMethod = CONTROL_SWIPE;
	
	
	/// <summary>
	/// Stays true until KEY_PLAYED reads as 1. saveData sets that key only while this is false and
	/// never clears it.
	/// </summary>
	public bool myFirstGame = true;

	/// <summary>
	/// Set only by updateSurvivalLevel and describes the most recent call alone.
	/// </summary>
	public bool myNewRecord = false;

	// Use this for initialization
	void Start () {
		
	}

	void Awake() {
		// Awake allocates these arrays so that loadData can index them. The zeros match what
		// PlayerPrefs.GetInt returns for keys that were never written.
		myItemLevel = new int[GlobalRes.ITEM_LEVEL_STORE_COUNT];
		for (int i=0;i<GlobalRes.ITEM_LEVEL_STORE_COUNT;i++) {
			myItemLevel[i] = 0;
		}

		// Each level array holds 100 slots, but only the first LevelRes.LEVEL_COUNT are reset,
		// loaded, saved or summed.
		myLevelStar = new int[100]; 
		myLevelDistance = new int[100]; 
		for (int i=0;i<LevelRes.LEVEL_COUNT;i++) {
			myLevelStar[i] = 0;
			myLevelDistance[i] = 0;
		}

		//0			original head
		myMainCharHeadItem = new int[GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT]; //0: none, 1: have
		for (int i=0;i<GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT;i++) {
			myMainCharHeadItem[i] = 0;
		}
		
		//0			original character		
		myMainChar = new int[GlobalRes.MAIN_CHAR_COUNT];
		for (int i=0;i<GlobalRes.MAIN_CHAR_COUNT;i++) {
			myMainChar[i] = 0;
		}

	}
	
	public void loadData() {
		// GetInt returns 0 for a missing key, so a first run loads zeros and the checks below
		// replace them with defaults.
		myCoin = PlayerPrefs.GetInt("KEY_COIN");	
		myClearLevel = PlayerPrefs.GetInt("KEY_CLEAR_LEVEL");
		myMaxHP = PlayerPrefs.GetInt("KEY_MAX_HP");
		myControlMethod = PlayerPrefs.GetInt("KEY_CONTROL_METHOD");
		mySound = PlayerPrefs.GetInt("KEY_SOUND");
		myTotalDistance = PlayerPrefs.GetInt("KEY_TOTAL_DISTANCE");

		// A stored 0 reads the same as a missing key, so either case loads as GameRes.SOUND_ON.
		if (mySound==0) mySound = GameRes.SOUND_ON;

		int isPlayed = PlayerPrefs.GetInt("KEY_PLAYED");
		if (isPlayed == 1) {
			myFirstGame = false;
		}


		if (myMaxHP == 0) myMaxHP = 1;
		if (myControlMethod == 0) myControlMethod = CONTROL_SWIPE;

		for (int i=0;i<GlobalRes.ITEM_LEVEL_STORE_COUNT;i++) {
			myItemLevel[i] =  PlayerPrefs.GetInt("KEY_ITEM_LEVEL"+i.ToString());
		}
		// Items 0 and 2 start at level 1. Saving at once stores that default, and each saveData
		// also reports scores to Game Center.
		if(myItemLevel[0] == 0) {
			myItemLevel[0] = 1;
			saveData();
		}
		if(myItemLevel[2] == 0) {
			myItemLevel[2] = 1;
			saveData();
		}


		
		for (int i=0;i<LevelRes.LEVEL_COUNT;i++) {  
			myLevelStar[i] =  PlayerPrefs.GetInt("KEY_LEVEL_STAR"+i.ToString());	
			myLevelDistance[i] =  PlayerPrefs.GetInt("KEY_LEVEL_DISTANCE"+i.ToString());
		}
		
		for (int i=0;i<GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT;i++) {
			myMainCharHeadItem[i] =  PlayerPrefs.GetInt("KEY_HEAD_ITEM"+i.ToString());	
		}
		myCurrMainCharHeadItem = PlayerPrefs.GetInt("KEY_CURR_HEAD_ITEM");
		
		for (int i=0;i<GlobalRes.MAIN_CHAR_COUNT;i++) {
			myMainChar[i] =  PlayerPrefs.GetInt("KEY_MAIN_CHAR"+i.ToString());	
		}
		myCurrMainChar = PlayerPrefs.GetInt("KEY_CURR_MAIN_CHAR");

		
		
	}
	
	/// <summary>
	/// Writes every field under the same keys loadData reads. Array keys are the prefix plus the
	/// index, for example KEY_ITEM_LEVEL2 for myItemLevel[2].
	/// </summary>
	public void saveData() {
		PlayerPrefs.SetInt("KEY_COIN", myCoin);	
		PlayerPrefs.SetInt("KEY_CLEAR_LEVEL", myClearLevel);
		PlayerPrefs.SetInt("KEY_MAX_HP", myMaxHP);
		PlayerPrefs.SetInt("KEY_CONTROL_METHOD", myControlMethod);
		PlayerPrefs.SetInt("KEY_SOUND", mySound);
		PlayerPrefs.SetInt("KEY_TOTAL_DISTANCE", myTotalDistance);
		
		for (int i=0;i<GlobalRes.ITEM_LEVEL_STORE_COUNT;i++) {
			PlayerPrefs.SetInt("KEY_ITEM_LEVEL"+i.ToString(), myItemLevel[i]);
		}
		
		for (int i=0;i<LevelRes.LEVEL_COUNT;i++) {  
			PlayerPrefs.SetInt("KEY_LEVEL_STAR"+i.ToString(), myLevelStar[i]);
			PlayerPrefs.SetInt("KEY_LEVEL_DISTANCE"+i.ToString(), myLevelDistance[i]);
		}
		
		for (int i=0;i<GlobalRes.MAIN_CHAR_HEAD_ITEM_COUNT;i++) {
			PlayerPrefs.SetInt("KEY_HEAD_ITEM"+i.ToString(), myMainCharHeadItem[i]);
		}
		PlayerPrefs.SetInt("KEY_CURR_HEAD_ITEM", myCurrMainCharHeadItem);
		
		for (int i=0;i<GlobalRes.MAIN_CHAR_COUNT;i++) {
			PlayerPrefs.SetInt("KEY_MAIN_CHAR"+i.ToString(), myMainChar[i]);
		}
		PlayerPrefs.SetInt("KEY_CURR_MAIN_CHAR", myCurrMainChar);

		if (!myFirstGame) {
			PlayerPrefs.SetInt("KEY_PLAYED", 1);
		}

		
		GameCenterBinding.reportScore(myCoin, GlobalRes.GAME_CENTER_TOTAL_GOLD);
		GameCenterBinding.reportScore(myTotalDistance, GlobalRes.GAME_CENTER_TOTAL_DISTANCE);
		
		// PlayerPrefs.Save flushes the values written above to disk.
		PlayerPrefs.Save();
	}



	/// <summary>
	/// Index 0 is the default look and always counts as owned. Other indexes map to array slot
	/// index-1 and count as owned when that slot holds 1. A type other than head or body is owned
	/// only at index 0.
	/// </summary>
	public bool hasCharPart(int type, int index) {
		if (index == 0) return true; //no dress-up
		if (type == GlobalRes.HEAD_TYPE) {
			if (myMainCharHeadItem[index-1] == 1) {
				return true;
			}
		} else if (type == GlobalRes.BODY_TYPE) {
			if (myMainChar[index-1] == 1) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same index-1 mapping into the cost tables and returns 0 for an unknown type.
	/// </summary>
	public int getCharPartPrice(int type, int index) {
		if (type == GlobalRes.HEAD_TYPE) {
			return GlobalRes.MAIN_CHAR_HEAD_ITEM_COST[index-1];
		} else if (type == GlobalRes.BODY_TYPE) {
			return GlobalRes.MAIN_CHAR_COST[index-1];
		}
		return 0;
	}

	/// <summary>
	/// Refuses a part that is already owned or that costs more than myCoin. Otherwise it marks the
	/// part owned, deducts the cost and equips it, and equipCharPart saves. For example, a cost of
	/// 300 with 500 coins leaves 200.
	/// </summary>
	public bool buyCharPart(int type, int index) {
		if (hasCharPart(type, index)) return false;

		if (type == GlobalRes.HEAD_TYPE) {
			if (myCoin < GlobalRes.MAIN_CHAR_HEAD_ITEM_COST[index-1]) return false;
			myMainCharHeadItem[index-1] = 1;
			myCoin -= GlobalRes.MAIN_CHAR_HEAD_ITEM_COST[index-1];
		} else if (type == GlobalRes.BODY_TYPE) {
			if (myCoin < GlobalRes.MAIN_CHAR_COST[index-1]) return false;
			myMainChar[index-1] = 1;
			myCoin -= GlobalRes.MAIN_CHAR_COST[index-1];
		}
		equipCharPart(type, index);
		return true;
	}

	/// <summary>
	/// Ignores parts that are not owned. Index 0 passes the check, so the default look can always
	/// be equipped again.
	/// </summary>
	public void equipCharPart(int type, int index) {
		if (!hasCharPart(type, index)) return;

		if (type == GlobalRes.HEAD_TYPE) {
			myCurrMainCharHeadItem = index;
		} else if (type == GlobalRes.BODY_TYPE) {
			myCurrMainChar = index;
		}
		saveData();
	}



	/// <summary>
	/// Does not save. A negative amount spends coins, as buyItem and incMaxHP do.
	/// </summary>
	public void addCoin(int coin) {
		myCoin += coin;
	}

	/// <summary>
	/// Returns true without charging when the item is already at ITEM_MAX_LEVEL. Otherwise the
	/// price is for the next level of the item type, which is the array index plus
	/// TYPE_START_INDEX. For example, level 1 is priced at level 2.
	/// </summary>
	public bool buyItem(int itemIndex) {
		//itemIndex= 0, 1, 2
		int level = myItemLevel[itemIndex];
		if (level == GlobalRes.ITEM_MAX_LEVEL) return true;
		int cost = GlobalRes.itemUpgradeCost(itemIndex+ItemManager.TYPE_START_INDEX, level+1);
		if (myCoin < cost) return false;
		addCoin(-cost);
		myItemLevel[itemIndex]++;
		saveData();
		return true;

	}

	/// <summary>
	/// Unlike buyItem, it looks the cost up with the current HP rather than the next value. It
	/// returns true without charging at GlobalRes.MAX_HP.
	/// </summary>
	public bool incMaxHP() {
		if (myMaxHP == GlobalRes.MAX_HP) return true;
		int cost = GlobalRes.itemUpgradeCost(ItemManager.TYPE_MAX_HP, myMaxHP);
		if (myCoin < cost) return false;
		addCoin(-cost);
		myMaxHP++;
		saveData();
		return true;
	}

	public void changeControl(int c) {
		myControlMethod = c;
		saveData();
	}

	/// <summary>
	/// Adds up the best distances of one page of levels. With a page size of 5, stage 2 gives
	/// startIndex 6 and sums myLevelDistance[5] through [9].
	/// </summary>
	public int getSurvivalStageDistance(int stage) {
		int dist = 0;
		int startIndex = (stage -1) * LevelRes.PAGE_LEVEL_COUNT + 1;
		for (int i=startIndex;i<startIndex + LevelRes.PAGE_LEVEL_COUNT;i++) {
			dist += myLevelDistance[i-1];
		}
		return dist;
	}

		//update best
	public void updateClearLevel(int level, int levelStar) {

		if (level > myClearLevel) {
			myClearLevel = level;			
		}

		if (levelStar > myLevelStar[level-1]) {
			myLevelStar[level-1] = levelStar;	

			//gamecenter, total star
			GameCenterBinding.reportScore(getTotalStar(), GlobalRes.GAME_CENTER_TOTAL_STAR);
		}

		myCoin += LevelRes.LEVEL_END_COIN[level-1];

	}

	public int getTotalStar() {
		int star = 0;
		for (int i=0;i<LevelRes.LEVEL_COUNT;i++) {
			star += myLevelStar[i];
		}
		return star;

	}

	//update best
	public void updateSurvivalLevel(int level, int distance) {
		myNewRecord = false;
		// A distance equal to the record does not count as a new one.
		if (distance > myLevelDistance[level-1]) {
			myLevelDistance[level-1] = distance;
			myNewRecord = true;
		}
	}

	public void setSound(int soundFlag) {
		mySound = soundFlag;
	}

	public void setFirstGame(bool firstGame) {
		myFirstGame = firstGame;
	}

	/// <summary>
	/// Takes an item type ID and subtracts TYPE_START_INDEX to get the array slot, which reverses
	/// the offset that buyItem adds.
	/// </summary>
	public int getItemLevel(int type) {
		return myItemLevel[type-ItemManager.TYPE_START_INDEX];
	}



	//iap
	public void purchaseIAP(string itemName) {

		// Every product whose name matches adds its coin amount. saveData runs even when nothing
		// matched.
		for(int i=0; i<InGamePurchase.PRODUCT_COUNT; i++) {
			if (itemName.CompareTo(InGamePurchase.myProductList[i]) == 0) {
				addCoin(InGamePurchase.myProductPara[i]);
			}
		}
		
		saveData();
		
	}
	
}
