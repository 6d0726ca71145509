/*
 * Spawns and manages pickups along a forward-running track: coin runs, health and time pickups,
 * boosters and diamonds. initLevel must run first. It sets the spawn and cull ranges, places the
 * next-coin and next-item distances just ahead of the start, and fills the base class's object
 * caches with the prefabs that can appear. Each frame, process removes pickups left behind, spins
 * the rest and, while spawning is allowed, places a coin run and a random item whenever its next
 * distance comes within range. Every placement goes through overlap checks against the obstacle
 * manager and existing pickups, which can move a start point forward or reject it.
 */
using UnityEngine;

public class ItemManager : ObjectBaseManager
{
	/// <summary>
	/// Item type codes. Types 4 to 8 are boosters, whose user level, stored at myItemLevel[type -
	/// 4], also serves as their subtype.
	/// </summary>
	public const int TYPE_MONEY = 1;
	public const int TYPE_HEALTH = 2;
	public const int TYPE_TIME = 3;
	
	public const int TYPE_SPEED = 4;
	public const int TYPE_INVINCIBLE = 5;
	public const int TYPE_COIN_MAGNET = 6;
	public const int TYPE_COIN_BOMB = 7;
	public const int TYPE_BOMB = 8;
	
	public const int TYPE_DIAMOND = 9;
	
	/// <summary>
	/// Not a spawnable pickup; LocalizationManager.getItemDesc uses it as the key for the
	/// max-health upgrade text.
	/// </summary>
	public const int TYPE_MAX_HP = 100;
	
	/// <summary>
	/// Offset from a booster type code to its index in the user's item level array.
	/// </summary>
	public const int TYPE_START_INDEX = 4;
	
	// money
	private float myNextMoneyDistance;
	
	// item
	private float myNextItemDistance;
	/// <summary>
	/// Type of the last item placed by process; a roll equal to it is skipped, so process never
	/// spawns the same item type twice in a row.
	/// </summary>
	private int myLastItemType;
	
	public ItemManager()
	{
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Must run before process, since it sets myRange (spawn distance ahead) and myOutViewRange
	/// (cull distance behind) and fills the caches that getCachedItem draws from.
	/// </summary>
	public void initLevel(int range, int outRange)
	{
		myRange = range;
		myOutViewRange = outRange;
		
		// Both cursors start 0.2 beyond the spawn range measured from the character's start
		// position, so the first placements happen right after it starts moving.
		myNextMoneyDistance = GlobalRes.CHAR_START_POS + range + 0.2F;
		myNextItemDistance = GlobalRes.CHAR_START_POS + range + 0.2F;
		
		// Health and time subtypes are rolled at spawn time, so all three subtypes of coins,
		// health and time are cached; coins get 20 objects per subtype because one run uses
		// several.
		for (int subType = 1; subType <= 3; subType ++)
		{
			// money
			initCachedItem(loadPrefab(TYPE_MONEY, subType), 
							itemTypeToCachedIndex(TYPE_MONEY, subType), 
							20,
							TYPE_MONEY,
							GlobalRes.getItemPara1(TYPE_MONEY, subType));
			
			// health
			initCachedItem(loadPrefab(TYPE_HEALTH, subType), 
							itemTypeToCachedIndex(TYPE_HEALTH, subType), 
							2,
							TYPE_HEALTH,
							GlobalRes.getItemPara1(TYPE_HEALTH, subType));
			
			// time
			initCachedItem(loadPrefab(TYPE_TIME, subType), 
							itemTypeToCachedIndex(TYPE_TIME, subType), 
							2,
							TYPE_TIME,
							GlobalRes.getItemPara1(TYPE_TIME, subType));
		}
		
		// A booster is cached only if the user has unlocked it, and its level is the subtype, so
		// only that one prefab is loaded; randomItemType turns locked boosters into 0, so process
		// never asks for an uncached booster.
		if (getItemSubType(TYPE_SPEED) > 0)
		{
			initCachedItem(loadPrefab(TYPE_SPEED, getItemSubType(TYPE_SPEED)), 
							itemTypeToCachedIndex(TYPE_SPEED, getItemSubType(TYPE_SPEED)), 
							2,
							TYPE_SPEED,
							getItemPara1(TYPE_SPEED));
		}
			
		if (getItemSubType(TYPE_INVINCIBLE) > 0)
		{
			initCachedItem(loadPrefab(TYPE_INVINCIBLE, getItemSubType(TYPE_INVINCIBLE)), 
							itemTypeToCachedIndex(TYPE_INVINCIBLE, getItemSubType(TYPE_INVINCIBLE)), 
							2,
							TYPE_INVINCIBLE,
							getItemPara1(TYPE_INVINCIBLE));
		}
			
		if (getItemSubType(TYPE_COIN_MAGNET) > 0)
		{
			initCachedItem(loadPrefab(TYPE_COIN_MAGNET, getItemSubType(TYPE_COIN_MAGNET)), 
							itemTypeToCachedIndex(TYPE_COIN_MAGNET, getItemSubType(TYPE_COIN_MAGNET)), 
							2,
							TYPE_COIN_MAGNET,
							getItemPara1(TYPE_COIN_MAGNET));
		}
		
		if (getItemSubType(TYPE_COIN_BOMB) > 0)
		{
			initCachedItem(loadPrefab(TYPE_COIN_BOMB, getItemSubType(TYPE_COIN_BOMB)), 
							itemTypeToCachedIndex(TYPE_COIN_BOMB, getItemSubType(TYPE_COIN_BOMB)), 
							2,
							TYPE_COIN_BOMB,
							getItemPara1(TYPE_COIN_BOMB));
		}
		
		if (getItemSubType(TYPE_BOMB) > 0)
		{
			initCachedItem(loadPrefab(TYPE_BOMB, getItemSubType(TYPE_BOMB)), 
							itemTypeToCachedIndex(TYPE_BOMB, getItemSubType(TYPE_BOMB)), 
							2,
							TYPE_BOMB,
							getItemPara1(TYPE_BOMB));
		}
		
		// The diamond subtype comes from the user's level slot 3, and diamonds get a larger pool
		// of 10.
		if (getItemSubType(TYPE_DIAMOND) > 0)
		{
			initCachedItem(loadPrefab(TYPE_DIAMOND, getItemSubType(TYPE_DIAMOND)), 
							itemTypeToCachedIndex(TYPE_DIAMOND, getItemSubType(TYPE_DIAMOND)), 
							10,
							TYPE_DIAMOND,
							getItemPara1(TYPE_DIAMOND));
		}
	}
	
	public void process()
	{
		//---- Out of view -> del
		for (int i = myItemCount - 1; i >= 0; i --)
		{
			Item item = myItemArray[i];
			
			// Removes pickups more than myOutViewRange behind the character; the loop runs from
			// the last index down so a removal during the loop does not disturb entries still to
			// be visited.
			if (myGame.myMainChar.transform.position.z - item.myGameObject.transform.position.z > myOutViewRange)
			{
				delItem(i);
			}
		}
		
		//---- Rotate
		processRotate();
		
		//---- Check add item
		if ((myGame.myGameMode == Game.GAME_MODE_NORMAL) && (myGame.getDistanceLeft() <= myRange + GlobalRes.ITEM_STOP_RANGE))
		{
			// In normal mode, nothing new is placed once the remaining level distance is within
			// the spawn range plus ITEM_STOP_RANGE, so pickups stop short of the finish; culling
			// and rotation above still run.
			return;
		}
		
		//---- money group
		if (myNextMoneyDistance - myGame.myMainChar.transform.position.z < 10.0F)
		{
			// If the coin cursor is behind the character or less than 10 units ahead of it, the
			// cursor is pulled to 10 ahead, so a run is never placed at or behind the player.
			myNextMoneyDistance = myGame.myMainChar.transform.position.z + 10.0F;
		}
		
		if (myNextMoneyDistance > 0)
		{
			// A run is tried on each frame the cursor is within myRange ahead; addItemMoney moves
			// the cursor forward whether or not it places coins, so the same spot is not tried
			// again.
			if (myNextMoneyDistance - myGame.myMainChar.transform.position.z < myRange)
			{
				// line
				int lineIndex = GlobalRes.m_rand.Next() % 3;
				// Picks one of three lanes at random; lineToDistance gives the lane's x position.
				float posLine = GlobalRes.lineToDistance(lineIndex);
				
				// subType
				int subType = GlobalRes.randomMoneySubType();
				int para1 = GlobalRes.getItemPara1(TYPE_MONEY, subType);
				
				// Places a run of MONEY_GROUP_COUNT coins, which may be moved or cut short inside
				// addItemMoney.
				addItem(TYPE_MONEY, subType, 
							para1, 
							0,
							GlobalRes.MONEY_GROUP_COUNT, 
							new Vector3(posLine, 0, myNextMoneyDistance));
			}
		}
		
		//---- item
		if (myNextItemDistance - myGame.myMainChar.transform.position.z < 10.0F)
		{
			myNextItemDistance = myGame.myMainChar.transform.position.z + 10.0F;
		}
		
		if (myNextItemDistance > 0)
		{
			if (myNextItemDistance - myGame.myMainChar.transform.position.z < myRange)
			{
				// line
				int lineIndex = GlobalRes.m_rand.Next() % 3;
				float posLine = GlobalRes.lineToDistance(lineIndex);
				
				// type
				int type = randomItemType();
				
				// A roll of 0 (no item, or one rejected by randomItemType) or a repeat of the
				// previous type places nothing and only moves the cursor on by
				// ITEM_DISTANCE_CONSTANT, so the next roll happens further ahead.
				if ((type > 0) && (type != myLastItemType))
				{
					// The subtype is random for health and time and is the user level for
					// boosters; both parameters then come from the global table for that type and
					// subtype.
					int subType = getItemSubType(type);
					int para1 = GlobalRes.getItemPara1(type, subType);
					int para2 = GlobalRes.getItemPara2(type, subType);
					
					addItem(type, subType, 
							para1, 
							para2,
							1, 
							new Vector3(posLine, 0, myNextItemDistance));
							
					// The cursor moves on by a random gap even when addItemNormal places nothing
					// because of an overlap or an empty cache.
					myNextItemDistance = myNextItemDistance + randomNextItemDistance();
					
					myLastItemType = type;
				}
				else
				{
					myNextItemDistance += GlobalRes.ITEM_DISTANCE_CONSTANT;
				}
			}
		}
	}
	
	/// <summary>
	/// Spins every live pickup about the Y axis by an angle scaled by frame time, so the spin speed
	/// does not depend on frame rate.
	/// </summary>
	private void processRotate()
	{
		// rotate
		for (int i = myItemCount - 1; i >= 0; i --)
		{
			Item item = myItemArray[i];
			
			// Y
			item.myGameObject.transform.RotateAround(new Vector3(0, 1, 0), Time.deltaTime * GlobalRes.ITEM_ROTATE_SPEED);
		}
	}
	
	/// <summary>
	/// Coins go to addItemMoney, which places a run of count coins; every other listed type goes to
	/// addItemNormal, which places a single object and ignores count. Unknown types do nothing.
	/// </summary>
	public void addItem(int type, int subType, int para1, int para2, int count, Vector3 startPos)
	{
		switch (type)
		{
			// money
			case TYPE_MONEY:
				addItemMoney(subType, para1, para2, count, startPos);
				break;
			
			// health + time
			case TYPE_HEALTH:
			case TYPE_TIME:
			
			// booster
			case TYPE_SPEED:
			case TYPE_INVINCIBLE:
			case TYPE_COIN_MAGNET:
			case TYPE_COIN_BOMB:
			case TYPE_BOMB:
			
			// diamond
			case TYPE_DIAMOND:
				addItemNormal(type, subType, para1, para2, count, startPos);
				break;
		}
	}
	
	/// <summary>
	/// Tests a coin run of the given length starting at pos and may move pos.z; false rejects the
	/// run. The first obstacle found is used to reposition the run: checkType 0 starts it just past
	/// the obstacle's far edge, and checkType 1 does the same for tall obstacles but centres the
	/// run on low ones. The run is then rejected if it overlaps a different obstacle or an existing
	/// pickup.
	/// </summary>
	public bool checkMoneyOverlap(int checkType, ref Vector3 pos, float length)
	{
		// self
		Item item = myGame.myObstacleManager.getOverlapItem(pos, length, null);
		if (item != null)
		{
			// The renderer is looked up on first use; without one the obstacle's size is unknown,
			// so the run is rejected.
			if (item.myRenderer == null)
			{
				item.findRender();
			}
			
			if (item.myRenderer == null)
			{
				return false;
			}
		
			if (checkType == 0)
			{
				// Example: an obstacle at z 100 with depth 4 moves the start to 102 plus
				// OVERLAP_CHECK_MIN_DIST_Z.
				pos.z = item.myGameObject.transform.position.z + item.myRenderer.bounds.size.z / 2 + GlobalRes.OVERLAP_CHECK_MIN_DIST_Z;
			}
			else if (checkType == 1)
			{
				if (item.myRenderer.bounds.size.y > GlobalRes.OBSTACLE_HEIGHT_CONSTANT)
				{
					pos.z = item.myGameObject.transform.position.z + item.myRenderer.bounds.size.z / 2 + GlobalRes.OVERLAP_CHECK_MIN_DIST_Z;
				}
				else
				{
					// Example: with run length 8 and an obstacle at z 100, the run spans 96 to
					// 104, so its middle, where addItemMoney raises an arc highest, lies near the
					// obstacle.
					pos.z = item.myGameObject.transform.position.z - length / 2;
				}
			}
		}
		
		// other obstacle
		Item item2 = myGame.myObstacleManager.getOverlapItem(pos, length, item);
		
		// The first obstacle is excluded from this search, so the moved run is rejected only by
		// another obstacle.
		if (item2 != null)
		{
			return false;
		}
		
		Item item3 = getOverlapItem(pos, length, null);
		
		if (item3 != null)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Single-item version of checkMoneyOverlap with zero length: an obstacle at pos always pushes
	/// the item just past its far edge, and any other obstacle or pickup at the new spot rejects
	/// it.
	/// </summary>
	public bool checkItemOverlap(ref Vector3 pos)
	{
		// self
		Item item = myGame.myObstacleManager.getOverlapItem(pos, 0, null);
		if (item != null)
		{
			if (item.myRenderer == null)
			{
				item.findRender();
			}
			
			if (item.myRenderer == null)
			{
				return false;		
			}
		
			pos.z = item.myGameObject.transform.position.z + item.myRenderer.bounds.size.z / 2 + GlobalRes.OVERLAP_CHECK_MIN_DIST_Z;
		}
		
		// other obstacle
		Item item2 = myGame.myObstacleManager.getOverlapItem(pos, 0, item);
		if (item2 != null)
		{
			return false;
		}
		
		Item item3 = getOverlapItem(pos, 0, null);
		
		if (item3 != null)
		{
			return false;
		}
		
		return true;
	}
	
	public void addItemMoney(int subType, int para1, int para2, int count, Vector3 startPos)
	{
		// Chooses at random between a flat run (0) and an arc (1); subtype 3 coins always arc.
		int checkType = GlobalRes.m_rand.Next() % 2;
		
		if (subType == 3)
		{
			checkType = 1;
		}
		
		// The run length is MONEY_INC per coin; startPos may be moved by the check.
		bool check = checkMoneyOverlap(checkType, ref startPos,
			GlobalRes.MONEY_INC * count);
		
		if (!check)
		{
			// On rejection, the cursor moves on by MONEY_DISTANCE_CONSTANT and process tries again
			// further ahead.
			myNextMoneyDistance += GlobalRes.MONEY_DISTANCE_CONSTANT;
			return;
		}
		
		float posX = startPos.x;
		float posY = startPos.y;
		float posZ = startPos.z;
		
		for (int i = 0; i < count; i ++)
		{
			Item itemObj = getCachedItem(itemTypeToCachedIndex(TYPE_MONEY, subType));
			
			// If this subtype's cache runs out, the run is cut short; the cursor below still moves
			// on from the last coin placed.
			if (itemObj == null)
			{
				// no cached item now
				break;
			}
			
			putItemToArray(itemObj);
			
			itemObj.myPara1 = para1;
			itemObj.myPara2 = para2;
			itemObj.mySubType = subType;
			
			if ((checkType == 1) && (count > 1))
			{
				// Height follows half a sine wave over the run. With count 5, coins 0 and 4 sit at
				// startPos.y, coin 2 is MONEY_HEIGHT_INC_MAX higher, and coins 1 and 3 are about
				// 0.71 of that higher; count > 1 prevents division by zero for a single coin.
				posY = startPos.y + GlobalRes.MONEY_HEIGHT_INC_MAX * Mathf.Sin(Mathf.PI * i / (count - 1));
			}
			
			itemObj.myGameObject.transform.position = new Vector3(posX, posY, posZ);
			// Angles are reset before the fixed Rotate because pooled objects keep the rotation
			// from earlier use, including the spin added by processRotate.
			itemObj.myGameObject.transform.eulerAngles = new Vector3(0, 0, 0);
			
			itemObj.myGameObject.transform.Rotate(new Vector3(270, 90, 0));
			
			posZ += GlobalRes.MONEY_INC;
		}
		
		// posZ is one MONEY_INC past the last coin placed, so the next run starts a random gap
		// after it.
		myNextMoneyDistance = posZ + randomNextMoneyDistance();	
	}
	
	/// <summary>
	/// Places one pickup at startPos, or after an obstacle found there; it returns without placing
	/// anything if the spot is rejected or the cache for this type and subtype is empty.
	/// </summary>
	public void addItemNormal(int type, int subType, int para1, int para2, int count, Vector3 startPos)
	{
		// check overlap
		bool check = checkItemOverlap(ref startPos);
		
		if (!check)
		{
			return;
		}
		
		Item itemObj = getCachedItem(itemTypeToCachedIndex(type, subType));
		
		if (itemObj == null)
		{
			return;
		}
		
		putItemToArray(itemObj);
		
		itemObj.myPara1 = para1;
		itemObj.myPara2 = para2;
		itemObj.mySubType = subType;
		
		itemObj.myGameObject.transform.position = startPos;
		itemObj.myGameObject.transform.eulerAngles = new Vector3(0, 0, 0);
		
		itemObj.myGameObject.transform.Rotate(new Vector3(270, 90, 0));
	}
	
	public int randomNextMoneyDistance()
	{
		// Returns an int from MONEY_MIN_DISTANCE to MONEY_MAX_DISTANCE - 1; for example, min 20
		// and max 30 give 20 to 29. MAX must be greater than MIN.
		return GlobalRes.m_rand.Next() % (GlobalRes.MONEY_MAX_DISTANCE - GlobalRes.MONEY_MIN_DISTANCE) + GlobalRes.MONEY_MIN_DISTANCE;
	}
	
	public int randomNextItemDistance()
	{
		// Same range rule as randomNextMoneyDistance, using the item gap limits.
		return GlobalRes.m_rand.Next() % (GlobalRes.ITEM_MAX_DISTANCE - GlobalRes.ITEM_MIN_DISTANCE) + GlobalRes.ITEM_MIN_DISTANCE;
	}
	
	/// <summary>
	/// Rolls chance from 1 to 100 and walks cumulative bands in order: health, time, speed,
	/// invincible, coin magnet, coin bomb, bomb, subtracting each band's width. Example: with
	/// health 10 and time 15, a roll of 18 falls past health (18 - 10 = 8) into time, and a roll
	/// past all bands gives 0. The result becomes 0 for a locked booster, when myMaxHP is 1, or for
	/// a time pickup in survival mode.
	/// </summary>
	public int randomItemType()
	{
		int chance = 1 + GlobalRes.m_rand.Next() % 100;
		
		int type = 0;
		
		// health
		if (chance <= GlobalRes.ITEM_HEALTH_CHANCE)
		{
			type = TYPE_HEALTH;
		}
		chance -= GlobalRes.ITEM_HEALTH_CHANCE;
		
		// time
		if (chance > 0 && chance <= GlobalRes.ITEM_TIME_CHANCE)
		{
			type = TYPE_TIME;
		}
		chance -= GlobalRes.ITEM_TIME_CHANCE;
		
		// speed
		if (chance > 0 && chance <= GlobalRes.ITEM_SPEED_CHANCE)
		{
			type = TYPE_SPEED;
		}
		chance -= GlobalRes.ITEM_SPEED_CHANCE;
		
		// invincible
		if (chance > 0 && chance <= GlobalRes.ITEM_INVINCIBLE_CHANCE)
		{
			type = TYPE_INVINCIBLE;
		}
		chance -= GlobalRes.ITEM_INVINCIBLE_CHANCE;
		
		// coin magnet
		if (chance > 0 && chance <= GlobalRes.ITEM_COIN_MAGNET_CHANCE)
		{
			type = TYPE_COIN_MAGNET;
		}
		chance -= GlobalRes.ITEM_COIN_MAGNET_CHANCE;
		
		// coin bomb
		if (chance > 0 && chance <= GlobalRes.ITEM_COIN_BOMB_CHANCE)
		{
			type = TYPE_COIN_BOMB;
		}
		chance -= GlobalRes.ITEM_COIN_BOMB_CHANCE;
		
		// obstacle bomb
		if (chance > 0 && chance <= GlobalRes.ITEM_BOMB_CHANCE)
		{
			type = TYPE_BOMB;
		}
		chance -= GlobalRes.ITEM_BOMB_CHANCE;
		
		// check level locked
		if ((type >= TYPE_SPEED) && myGame.myUser.myItemLevel[type - TYPE_SPEED] == 0)
		{
			return 0;
		}
		
		// check health full
		if (type == TYPE_HEALTH && myGame.myUser.myMaxHP == 1)
		{
			return 0;
		}
		
		// check time
		if (type == TYPE_TIME && myGame.myGameMode == Game.GAME_MODE_SURVIVAL)
		{
			return 0;
		}
		
		return type;
	}
	
	/// <summary>
	/// Health and time get a fresh random subtype on every call; boosters and diamonds return the
	/// user's level, which is 0 when locked. Unknown types give 0.
	/// </summary>
	public int getItemSubType(int type)
	{
		switch (type)
		{
		case TYPE_MONEY:
			return 1;
		
		case TYPE_HEALTH:
			return GlobalRes.randomHealthSubType();
			
		case TYPE_TIME:
			return GlobalRes.randomTimeSubType();
		
		case TYPE_SPEED:
		case TYPE_INVINCIBLE:
		case TYPE_COIN_MAGNET:
		case TYPE_COIN_BOMB:
		case TYPE_BOMB:
			return myGame.myUser.myItemLevel[type - TYPE_START_INDEX];
		
		case TYPE_DIAMOND:
			return myGame.myUser.myItemLevel[3];
		}
		
		return 0;
	}
	
	/// <summary>
	/// Returns the first parameter for the type's subtype: coins always give 1 and unknown types
	/// give 0. For health and time the subtype is rolled again here, so it may differ from one
	/// picked separately.
	/// </summary>
	public int getItemPara1(int type)
	{
		int subType = getItemSubType(type);
		
		switch (type)
		{
			case TYPE_MONEY:
				return 1;
			
			case TYPE_HEALTH:
				return GlobalRes.getItemPara1(type, subType);
				
			case TYPE_TIME:
			case TYPE_SPEED:
			case TYPE_INVINCIBLE:
			case TYPE_COIN_MAGNET:
			case TYPE_COIN_BOMB:
			case TYPE_BOMB:
			case TYPE_DIAMOND:
				return GlobalRes.getItemPara1(type, subType);
		}
		
		return 0;
	}
	
	public int getItemPara2(int type)
	{
		int subType = getItemSubType(type);
		
		return GlobalRes.getItemPara2(type, subType);
	}
	
	/// <summary>
	/// Maps a type and subtype to a cache slot: coins 0-2, health 3-5 and time 6-8 by subtype, then
	/// one slot each for speed (9) through bomb (13) and for diamond (14), whatever the subtype.
	/// Unmatched input falls back to slot 0.
	/// </summary>
	public int itemTypeToCachedIndex(int type, int subType)
	{
		switch (type)
		{
		// money
		case TYPE_MONEY:
			switch (subType)
			{
				case 1:
					return 0;
				case 2:
					return 1;
				case 3:
					return 2;
			}
			break;
		
		// health
		case TYPE_HEALTH:
			switch (subType)
			{
				case 1:
					return 3;
				case 2:
					return 4;
				case 3:
					return 5;
			}
			break;
			
		// time
		case TYPE_TIME:
			switch (subType)
			{
				case 1:
					return 6;
				case 2:
					return 7;
				case 3:
					return 8;
			}
			break;
		
		case TYPE_SPEED:
			return 9;
			
		case TYPE_INVINCIBLE:
			return 10;
			
		case TYPE_COIN_MAGNET:
			return 11;
			
		case TYPE_COIN_BOMB:
			return 12;
			
		case TYPE_BOMB:
			return 13;
		
		case TYPE_DIAMOND:
			return 14;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Builds the Resources path from the type and a subtype of 1 to 3; any other pair leaves the
	/// path empty.
	/// </summary>
	private GameObject loadPrefab(int type, int subType)
	{
		string path = string.Empty;
		
		switch (type)
		{
		// money
		case TYPE_MONEY:
			if (subType == 1)
			{
				path = "Item/PowCoin01";
			}
			else if (subType == 2)
			{
				path = "Item/PowCoin02";
			}
			else if (subType == 3)
			{
				path = "Item/PowCoin03";
			}
			break;
		
		case TYPE_HEALTH:
			if (subType == 1)
			{
				path = "Item/PowCake01";
			}
			else if (subType == 2) 
			{
				path = "Item/PowCake02";
			}
			else if (subType == 3)
			{
				path = "Item/PowCake03";
			}
			break;
			
		case TYPE_TIME:
			if (subType == 1)
			{
				path = "Item/PowClock01";
			}
			else if (subType == 2)
			{
				path = "Item/PowClock02";
			}
			else if (subType == 3)
			{
				path = "Item/PowClock03";
			}
			break;
		
		case TYPE_SPEED:
			if (subType == 1)
			{
				path = "Item/PowShoe01";
			}
			else if (subType == 2)
			{
				path = "Item/PowShoe02";
			}
			else if (subType == 3)
			{
				path = "Item/PowShoe03";
			}
			break;
		
		case TYPE_INVINCIBLE:
			if (subType == 1)
			{
				path = "Item/PowHat01";
			}
			else if (subType == 2)
			{
				path = "Item/PowHat02";
			}
			else if (subType == 3)
			{
				path = "Item/PowHat03";
			}
			break;
			
		case TYPE_COIN_MAGNET:	
			if (subType == 1)
			{
				path = "Item/PowMag01";
			}
			else if (subType == 2)
			{
				path = "Item/PowMag02";
			}
			else if (subType == 3)
			{
				path = "Item/PowMag03";
			}
			break;	
		
		case TYPE_COIN_BOMB:
			if (subType == 1)
			{
				path = "Item/PowMB01";
			}
			else if (subType == 2)
			{
				path = "Item/PowMB02";
			}
			else if (subType == 3)
			{
				path = "Item/PowMB03";
			}
			break;	
			
		case TYPE_BOMB:
			if (subType == 1)
			{
				path = "Item/PowBomb01";
			}
			else if (subType == 2)
			{
				path = "Item/PowBomb02";
			}
			else if (subType == 3)
			{
				path = "Item/PowBomb03";
			}
			break;	
			
		case TYPE_DIAMOND:
			if (subType == 1)
			{
				path = "Item/PowGem001";
			}
			else if (subType == 2)
			{
				path = "Item/PowGem002";
			}
			else if (subType == 3)
			{
				path = "Item/PowGem003";
			}
			break;
		}
		
		return (GameObject)Resources.Load(path);
	}
}
