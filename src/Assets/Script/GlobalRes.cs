/*
 * Holds the game's tuning values as mutable static fields, along with the helpers that turn them
 * into results. These helpers give speed per level, weighted or uniform random sub-types from one
 * shared generator, item parameters and upgrade costs by type and level, lane offsets, and
 * rectangle scaling from a 640 by 960 layout to the real screen. The fields and helpers are
 * static, so their values are shared process-wide. Assigning to any field changes it for every
 * caller.
 */
using UnityEngine;

public class GlobalRes
{
	static public float CHAR_START_POS = 30f;
	
	// gameobject position
	static public float WALL_X = 1.4f;
	static public float FLOOR_WIDTH = 2.75f;
	
	// wall / decoration position
	static public float DECORATION_X1 = 1f;
	static public float DECORATION_X2 = 0.8f;
	static public float DECORATION_RANDOM_DIST = 0.4f;
	static public float DECORATION_STEP_Z1 = 0.8f;
	static public float DECORATION_STEP_Z2 = 0.4f;
	static public float DECORATION_RANDOM_RANGE = 0.6f;
	static public float DECORATION_RANDOM_START = 0.6f;
	
	// check overlap
	static public float OVERLAP_CHECK_LENGTH = 0.1f;
	static public float OVERLAP_CHECK_MIN_DIST_Z = 0.3f;
	
	// character speed
	static public float MOVE_SPEED_BASE = 4.5f;
	static public float MOVE_SPEED_INC = 0.4f;
	static public float MOVE_SPEED_HORIZONTAL = 8f;
	static public float MOVE_SPEED_HORIZONTAL_MIN = 3f;
	static public float MOVE_DECELERATION_HORIZONTAL = 20f;
	/// <summary>
	/// Fraction of a page's base speed that getMoveSpeed adds for each completed page of levels.
	/// </summary>
	static public float MOVE_SPEED_LEVEL_PERCENTAGE = 0.2f; //20%
	
	static public float GRAVITY = -25.0f;
	static public float ACC_X = 3f;
	
	static public float GROUND_Y = 0.0f;
	/// <summary>
	/// Sideways offset of a side lane from the centre lane, as returned by lineToDistance.
	/// </summary>
	static public float MOVE_STEP = 0.4f;
	static public float JUMP_SPEED = 6f;
	static public float HIT_FORCE = 4f;
	static public float HIT_INVINCIBLE_FORCE = 6f;
	static public float BOMB_FORCE = 4f;
	
	
	static public float ANIM_SWAP_DURATION = 3f;
	
	// camera
	static public float CAMERA_UP = 1.55f;
	static public float CAMERA_BEHIND = 0.98f;
	static public float CAMERA_LOOK_AT_BEFORE = 1.4f;
	static public float CAMERA_LOOK_AT_BELOW = -0.12f;
	static public float CAMERA_EXTRA_BEHIND = 0.8f;
	static public float CAMERA_EXTRA_UP = 0.1f;
	static public float CAMERA_EXTRA_BEHIND_GAMEOVER = 0.4f;
	static public float CAMERA_EXTRA_UP_GAMEOVER = 0f;
	
	// constant
	static public float GAME_TIME = 60f;
	static public float COUNT_DOWN_TIME = 3f;
	static public int 	MAX_HP = 4;
	static public float HIT_INVINCIBLE_TIME = 1f;
	
	// shop
	static public int ITEM_LEVEL_STORE_COUNT = 6;
	static public int ITEM_MAX_LEVEL = 3;
	static public int ITEM_LEVEL1_COST = 1000;
	static public int ITEM_LEVEL2_COST = 2000;
	static public int ITEM_LEVEL3_COST = 3000;
	
	// money
	static public int   MONEY_DISTANCE_CONSTANT = 1;
	static public float MONEY_INC = 0.3f;
	static public float MONEY_HEIGHT_INC_MAX = 0.6f;
	static public int   MONEY_MIN_DISTANCE = 5;
	static public int   MONEY_MAX_DISTANCE = 20;
	static public int   MONEY_GROUP_COUNT = 10;
	
	// item
	static public int ITEM_MIN_DISTANCE = 15;
	static public int ITEM_MAX_DISTANCE = 30;
	static public int ITEM_DISTANCE_CONSTANT = 1;
	
	// item type
	static public int ITEM_HEALTH_CHANCE = 10;
	/// <summary>
	/// The seven item-type weights sum to 100, so each reads as a percentage of one roll.
	/// </summary>
	static public int ITEM_TIME_CHANCE = 40;
	static public int ITEM_SPEED_CHANCE = 10;
	static public int ITEM_INVINCIBLE_CHANCE = 10;
	static public int ITEM_COIN_MAGNET_CHANCE = 10;
	static public int ITEM_COIN_BOMB_CHANCE = 10;
	static public int ITEM_BOMB_CHANCE = 10;
	static public float ITEM_COIN_MOVE_SPEED = 10f;
	static public float ITEM_COIN_MOVE_RANGE = 5f;
	
	// money type
	static public int MONEY1_CHANCE = 60;
	static public int MONEY2_CHANCE = 35;
	static public int MONEY3_CHANCE = 5;
	
	static public float ITEM_ROTATE_SPEED = 1.5f;
	static public float ITEM_STOP_RANGE = 10f;
	
	// wall type
	static public int WALL_01_CHANCE = 50;
	static public int WALL_02_CHANCE = 20;
	static public int WALL_04_CHANCE = 15;
	static public int WALL_05_CHANCE = 15;
	
	// decoration
	static public int DECORATION_01_CHANCE = 25;
	static public int DECORATION_02_CHANCE = 25;
	static public int DECORATION_03_CHANCE = 25;
	static public int DECORATION_04_CHANCE = 25;
	
	// obstacle
	static public int OBSTACLE_MIN_DISTANCE = 4;
	static public int OBSTACLE_MAX_DISTANCE = 7;
	static public float OBSTACLE_DISTANCE_LEVEL_CONSTANT = 0.1f;
	static public float OBSTACLE_DISTANCE_LEVEL_PERCENTAGE = 0.1f;
	static public int OBSTACLE_LINE1_CHANCE = 50;
	static public int OBSTACLE_LINE2_CHANCE = 40;
	static public int OBSTACLE_LINE3_CHANCE = 10;
	static public float OBSTACLE_HEIGHT_CONSTANT = 0.4f;
	
	// fade
	static public float OBSTACLE_FADE_DURATION = 1f;
	
	// obstacle magnet
	static public float OBSTACLE_STOP_RANGE = 9f;
	
	// survival
	static public float SURVIVAL_SPEED_MODIFIER_INC = 0.1f;
	static public int SURVIVAL_SPEED_DISTANCE = 200;
	
	// cloud
	static public float GOAL_DISTANCE_RANGE = 5f;
	
	// shift line
	static public float SHIFT_LINE_DISTANCE = 10f;
	
	// character info
	static public int HEAD_TYPE = 1;
	static public int BODY_TYPE = 2;
	static public int MAIN_CHAR_HEAD_ITEM_COUNT = 4;
	static public int[] MAIN_CHAR_HEAD_ITEM_COST ={3000, 3000, 5000, 5000, 50000, 50000, 50000, 50000, 50000, 50000};
	static public int MAIN_CHAR_COUNT = 5;
	static public int[] MAIN_CHAR_COST ={10000, 10000, 30000, 50000, 50000, 50000, 50000, 50000, 50000, 50000};
	
	// global
	static public System.Random m_rand = new System.Random();
	static public int MAX_DISPLAY_COIN = 999999;
	
	// ui
	static public float UI_SLIDE_SPEED_MAX = 1000f;
	static public float UI_SLIDE_SPEED_MIN = 400f;
	static public float UI_SLIDE_DEACC = 300f;
	/// <summary>
	/// Five leaderboard identifiers, one per position in the array.
	/// </summary>
	static public string[] GAME_CENTER_LEADERBOARD= {"crazybosssurvivalstage0001",
												 "crazybosssurvivalstage0002",
												 "crazybosssurvivalstage0003",
												 "crazybosssurvivalstage0004",
												"crazybosssurvivalstage0005"};
	static public string GAME_CENTER_TOTAL_STAR = "crazybosstotalstar";
	static public string GAME_CENTER_TOTAL_GOLD = "crazybosstotalgold";
	static public string GAME_CENTER_TOTAL_DISTANCE = "crazybosstotaldistance";
	
	// z position
	static public int UI_MAIN_GAME_Z = 2;
	static public int UI_PAUSE_GAME_Z = 1;
	static public int UI_GAME_OVER_Z = 0;
	static public int UI_LEVEL_CLEAR_Z = 0;
	static public int UI_MAIN_MENU_Z = 0;
	static public int UI_LEVEL_MENU_Z = 1;
	static public int UI_TUTORIAL_MENU_Z = 1;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	
	/// <summary>
	/// Speed rises with the level's position inside a page of levels, and each full page already
	/// passed adds a percentage bonus on top.
	/// </summary>
	static public float getMoveSpeed(int level)
	{
		float base_speed, bonus_speed;
		int bonus_count;
		
		// Position within the page sets the base; level 1 gives 4.5 + 0.4 × 0 = 4.5. A level of 0
		// or below gives a negative remainder in C#, which lowers the base.
		base_speed = MOVE_SPEED_BASE + MOVE_SPEED_INC * ((level-1) % LevelRes.PAGE_LEVEL_COUNT);
		// The fourth level of every page is pinned to 6 instead of the linear 4.5 + 0.4 × 3 = 5.7.
		if((level-1) % LevelRes.PAGE_LEVEL_COUNT == 3)
		{
			base_speed = 6f;
		}
		
		// Counts the pages completed before this level; the first level of the second page has
		// count 1, giving 4.5 + 4.5 × 1 × 0.2 = 5.4.
		bonus_count = (level-1) / LevelRes.PAGE_LEVEL_COUNT;
		bonus_speed = base_speed * bonus_count * MOVE_SPEED_LEVEL_PERCENTAGE;
		
		return base_speed + bonus_speed;
		
		
	}
	
	static public int randomMoneySubType()
	{
		int chance;
		
		// Rolls 0 to 99: 0 to 59 gives sub-type 1; 60 to 94 gives 2 after 60 is subtracted; 95 to
		// 99 falls through to 3.
		chance = m_rand.Next() % 100;
		if(chance < MONEY1_CHANCE)
		{
			return 1;
		}
		chance -= MONEY1_CHANCE;
		if(chance < MONEY2_CHANCE)
		{
			return 2;
		}
		chance -= MONEY2_CHANCE;
		
		return 3;
	}
	
	static public int randomHealthSubType()
	{
		int off;
		
		// Picks 1, 2 or 3 with equal odds; randomTimeSubType below works the same way.
		off = m_rand.Next() % 3;
		if(off == 0)
		{
			return 1;
		}
		else if(off == 1)
		{
			return 2;
		}
		else if(off == 2)
		{
			return 3;
		}
		return 1;
	}
	static public int randomTimeSubType()
	{
		int off;
		
		off = m_rand.Next() % 3;
		if(off == 0)
		{
			return 1;
		}
		else if(off == 1)
		{
			return 2;
		}
		else if(off == 2)
		{
			return 3;
		}
		return 1;
	}
	
	/// <summary>
	/// Maps an item type and sub-type 1 to 3 to its first parameter, for example a coin value of 1,
	/// 5 or 10 for money. Any unlisted type or sub-type returns 1.
	/// </summary>
	static public int getItemPara1(int type, int subType)
	{
		switch(type)
		{
		case ItemManager.TYPE_MONEY:
			switch(subType)
			{
			case 1: return 1;
			case 2: return 5;
			case 3: return 10;
			}
			break;
		case ItemManager.TYPE_HEALTH:
			switch(subType)
			{
			case 1: return 1;
			case 2: return 2;
			case 3: return 3;
			}
			break;
		case ItemManager.TYPE_TIME:
			switch(subType)
			{
			case 1: return 1;
			case 2: return 3;
			case 3: return 5;
			}
			break;
			
		case ItemManager.TYPE_SPEED:
			switch(subType)
			{
			case 1: return 5;
			case 2: return 10;
			case 3: return 15;
			}
			break;
		case ItemManager.TYPE_INVINCIBLE:
			switch(subType)
			{
			case 1: return 5;
			case 2: return 10;
			case 3: return 15;
			}
			break;
		case ItemManager.TYPE_COIN_MAGNET:
			switch(subType)
			{
			case 1: return 5;
			case 2: return 10;
			case 3: return 15;
			}
			break;
		case ItemManager.TYPE_COIN_BOMB:
			switch(subType)
			{
			case 1: return 5;
			case 2: return 10;
			case 3: return 15;
			}
			break;
		case ItemManager.TYPE_BOMB:
			switch(subType)
			{
			case 1: return 5;
			case 2: return 10;
			case 3: return 15;
			}
			break;
		case ItemManager.TYPE_DIAMOND:
			switch(subType)
			{
			case 1: return 20;
			case 2: return 40;
			case 3: return 60;
			}
			break;
		}
		return 1;
	}
	
	/// <summary>
	/// Only speed items have a second parameter, 125 for each of their sub-types; every other case
	/// returns 0.
	/// </summary>
	static public int getItemPara2(int type, int subType)
	{
		switch(type)
		{
		case ItemManager.TYPE_MONEY:
			return 0;
		case ItemManager.TYPE_HEALTH:
			return 0;
		case ItemManager.TYPE_TIME:
			return 0;
		case ItemManager.TYPE_SPEED:
			switch(subType)
			{
			case 1: return 125;
			case 2: return 125;
			case 3: return 125;
			}
			break;
			
		case ItemManager.TYPE_INVINCIBLE:
			return 0;
		case ItemManager.TYPE_COIN_MAGNET:
			return 0;
		case ItemManager.TYPE_COIN_BOMB:
			return 0;
		case ItemManager.TYPE_BOMB:
			return 0;
		case ItemManager.TYPE_DIAMOND:
			return 0;
		}
		return 0;
	}
	
	/// <summary>
	/// Converts a lane constant to a sideways offset of -0.4, 0 or 0.4 from MOVE_STEP; an
	/// unrecognised lane maps to the centre.
	/// </summary>
	static public float lineToDistance(int line)
	{
		if(line == GameRes.LINE_CENTER)
		{
			return 0;
		}
		if(line == GameRes.LINE_LEFT)
		{
			return -MOVE_STEP;
		}
		if(line == GameRes.LINE_RIGHT)
		{
			return MOVE_STEP;
		}
		return 0;
	}
	
	/// <summary>
	/// Price of the given level of an upgradable item. Level 1 of speed and of coin magnet costs 0,
	/// and so does any other type or any level outside 1 to 3.
	/// </summary>
	static public int itemUpgradeCost(int type, int level)
	{
		if(type == ItemManager.TYPE_MAX_HP)
		{
			if(level == 1)
			{
				return 5000;
			}
			else if(level == 2)
			{
				return 10000;
			}
			else if(level == 3)
			{
				return 20000;
			}
		}
		else if(type == ItemManager.TYPE_SPEED)
		{
			if(level == 1)
			{
				return 0;
			}
			else if(level == 2)
			{
				return 1000;
			}
			else if(level == 3)
			{
				return 3000;
			}
		}
		else if(type == ItemManager.TYPE_COIN_MAGNET)
		{
			if(level == 1)
			{
				return 0;
			}
			else if(level == 2)
			{
				return 3000;
			}
			else if(level == 3)
			{
				return 5000;
			}
		}
		else if(type == ItemManager.TYPE_INVINCIBLE)
		{
			if(level == 1)
			{
				return 1000;
			}
			else if(level == 2)
			{
				return 3000;
			}
			else if(level == 3)
			{
				return 5000;
			}
		}
		else if(type == ItemManager.TYPE_BOMB)
		{
			if(level == 1)
			{
				return 1000;
			}
			else if(level == 2)
			{
				return 3000;
			}
			else if(level == 3)
			{
				return 5000;
			}
		}
		else if(type == ItemManager.TYPE_COIN_BOMB)
		{
			if(level == 1)
			{
				return 5000;
			}
			else if(level == 2)
			{
				return 10000;
			}
			else if(level == 3)
			{
				return 20000;
			}
		}
		return 0;
	}
	/// <summary>
	/// Scales a rectangle laid out for a 640-pixel-wide screen by the real width alone, which keeps
	/// its proportions; on a 1280-wide screen, (10, 20, 100, 50) becomes (20, 40, 200, 100).
	/// </summary>
	static public Rect scaleByPhone(Rect inRect)
	{
		
		float scale_f;
		// Multiplying the integer width by 1f makes the division floating-point.
		scale_f = Screen.width * 1f/640f;
		inRect.x = inRect.x*scale_f;
		inRect.y = inRect.y*scale_f;
		inRect.width = inRect.width*scale_f;
		inRect.height = inRect.height*scale_f;
		
		return inRect;
	}
	/// <summary>
	/// Like scaleByPhone, but it keeps the rectangle's scaled distance from the bottom of a
	/// 960-high layout, which anchors it to the bottom edge on screens of any height.
	/// </summary>
	static public Rect scaleByPhoneBottom(Rect inRect)
	{
		
		float scale_f;
		float org_bottom, new_bottom;
		scale_f = Screen.width * 1f/640f;
		
		inRect.x = inRect.x*scale_f;		
		// At width 1280, a rectangle at y 900 sits 60 above the layout's bottom; that scales to
		// 120, so y becomes Screen.height minus 120.
		org_bottom = 960f - inRect.y;
		new_bottom = org_bottom * scale_f;
		inRect.y = Screen.height - new_bottom;
		
		inRect.width = inRect.width*scale_f;
		inRect.height = inRect.height*scale_f;
		
		return inRect;
	}
	
}
