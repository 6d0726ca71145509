/*
 * Places obstacle rows ahead of the main character, using the pooling from ObjectBaseManager.
 * initObstacle sets the spawn and removal ranges, fills one pool of 8 per obstacle type and sets
 * the first row distance. process must then run every frame. It drops items that are far behind or
 * have finished fading and updates the rest. When the next row distance comes within range, it
 * places 1 to 3 obstacles in shuffled lanes and moves that distance on by a random gap.
 */
using UnityEngine;

public class ObstacleManager : ObjectBaseManager {

	/// <summary>
	/// Type codes are consecutive from 101, so obstacleTypeToCachedIndex maps them to pool indexes
	/// 0..5.
	/// </summary>
	public const int TYPE_OBSTACLE_START = 101;
	public const int TYPE_OBSTACLE_CHAIR = 101;
	public const int TYPE_OBSTACLE_BIN = 102;
	public const int TYPE_OBSTACLE_DRAWER = 103;
	public const int TYPE_OBSTACLE_BOX = 104;
	public const int TYPE_OBSTACLE_GUY = 105;	
	public const int TYPE_OBSTACLE_LADY = 106;
	public const int TYPE_OBSTACLE_COUNT = 6;	
	
	public static string ANIM_IDLE = "idle";
	public static string ANIM_FALL_FRONT = "fall-front";
	public static string ANIM_FALL_BACK = "fall-back";
	public float myNextObstacleDistance;
	/// <summary>
	/// Permutation of the three lanes; after shuffling, the first cnt entries pick which lanes
	/// receive obstacles.
	/// </summary>
	public int[] myLineOrder = new int[3];
	
	public override void Start(){
		base.Start();
		myLineOrder[0] = 0;
		myLineOrder[1] = 1;
		myLineOrder[2] = 2;
	}
		
	public void process(){
		if(!myGame)
			return;
		// Nothing runs until initObstacle has set a nonzero range.
		if(myRange == 0){
			return;
		}
		// Walks backwards because delItem shifts later entries down. An item is removed once it is
		// more than myOutViewRange behind the main character or its fade has ended.
		for(int i=myItemCount-1; i>=0; i--){
			Item item = myItemArray[i];
			if(myGame.myMainChar.transform.position.z - item.myGameObject.transform.position.z > myOutViewRange ||
				item.myFadeEndFlag){
				delItem(i);
			}
			else{
				item.process(myGame);
			}
		}
		// In normal mode, spawning stops once the remaining distance is within myRange plus
		// OBSTACLE_STOP_RANGE.
		if(myGame.myGameMode == Game.GAME_MODE_NORMAL &&
			myGame.getDistanceLeft() <= myRange + GlobalRes.OBSTACLE_STOP_RANGE){
			return;
		}
		if(myNextObstacleDistance > 0){
			// A row spawns when the next row position is less than myRange ahead of the character;
			// the distance then advances by one gap, so at most one row spawns per frame.
			if((myNextObstacleDistance - myGame.myMainChar.transform.position.z) < myRange){
				int cnt = randomObstacleLineCount();
				// Lane count is capped at 1 before z 50 and at 2 before z 70, and at 2 on level 2
				// or lower.
				if(myGame.myMainChar.transform.position.z < 50){
					cnt = 1;
				}else if(myGame.myMainChar.transform.position.z < 70 && cnt > 2){
					cnt = 2;
				}
				if(myGame.myLevel <= 2 && cnt > 2){
					cnt = 2;
				}				
				shuffleLineOrder();
				int totalHeight = 0;
				for(int i=0; i<cnt; i++){
					float lineX = GlobalRes.lineToDistance(myLineOrder[i]);
					int type;
					// Once the row's summed height reaches 4, only height-1 types are drawn; for
					// example, a guy and a lady in the first two lanes force the third to be a
					// chair, bin, drawer or box.
					if(totalHeight >= 4){
						type = randomObstacleType(1);
					}else{
						type = randomObstacleType(2);
					}					
					// Random z offset in hundredths of 2*MOVE_STEP, from 0 up to just under
					// 2*MOVE_STEP; a draw of 50 gives exactly MOVE_STEP.
					float off = GlobalRes.MOVE_STEP * 2 * (GlobalRes.m_rand.Next()%100) / 100f;
					addObstacle(type, new Vector3(lineX, 0, myNextObstacleDistance + off), randomObstacleRotation(type));
					totalHeight += getObstacleHeight(type);
				}
				myNextObstacleDistance += randomNextObstacleDistance();
			}
		}
	}
			
	public void initObstacle(int range, int outRange){
		myRange = range;
		myOutViewRange = outRange;
		
		initCachedItem(loadPrefab(TYPE_OBSTACLE_CHAIR), obstacleTypeToCachedIndex(TYPE_OBSTACLE_CHAIR), 8, TYPE_OBSTACLE_CHAIR, 0);
		initCachedItem(loadPrefab(TYPE_OBSTACLE_BIN), obstacleTypeToCachedIndex(TYPE_OBSTACLE_BIN), 8, TYPE_OBSTACLE_BIN, 0);
		initCachedItem(loadPrefab(TYPE_OBSTACLE_DRAWER), obstacleTypeToCachedIndex(TYPE_OBSTACLE_DRAWER), 8, TYPE_OBSTACLE_DRAWER, 0);
		initCachedItem(loadPrefab(TYPE_OBSTACLE_BOX), obstacleTypeToCachedIndex(TYPE_OBSTACLE_BOX), 8, TYPE_OBSTACLE_BOX, 0);
		initCachedItem(loadPrefab(TYPE_OBSTACLE_GUY), obstacleTypeToCachedIndex(TYPE_OBSTACLE_GUY), 8, TYPE_OBSTACLE_GUY, 0);
		initCachedItem(loadPrefab(TYPE_OBSTACLE_LADY), obstacleTypeToCachedIndex(TYPE_OBSTACLE_LADY), 8, TYPE_OBSTACLE_LADY, 0);
		
		// The first row is placed 45 units plus one random gap into the run.
		myNextObstacleDistance = 45 + randomNextObstacleDistance();
	}
	
	/// <summary>
	/// Does nothing when that type's pool is empty. People are turned only about y and start their
	/// idle animation at a random point in the clip; other props also get a 270 degree x rotation.
	/// </summary>
	private void addObstacle(int type, Vector3 pos, float rotation){
		Item item = getCachedItem(obstacleTypeToCachedIndex(type));
		if(item == null){
			return;
		}
		putItemToArray(item);
		item.myGameObject.transform.position = pos;
		item.myGameObject.transform.eulerAngles = new Vector3(0,0,0);
		if(type == TYPE_OBSTACLE_LADY || type == TYPE_OBSTACLE_GUY){
			item.myGameObject.transform.Rotate(new Vector3(0, rotation, 0));			
			item.getAnim();
			item.myAnim.Play(ANIM_IDLE);
			item.myAnim[ANIM_IDLE].time = GlobalRes.m_rand.Next()%100 * item.myAnim[ANIM_IDLE].length / 100f;
		}else{
			item.myGameObject.transform.Rotate(new Vector3(270, rotation, 0));				
		}
	}
		
	/// <summary>
	/// Swaps each of the three positions with a randomly chosen one.
	/// </summary>
	private void shuffleLineOrder(){
		for(int i=0; i<3; i++){
			int j = GlobalRes.m_rand.Next()%3;
			int temp = myLineOrder[i];
			myLineOrder[i] = myLineOrder[j];
			myLineOrder[j] = temp;			
		}
	}
	
	/// <summary>
	/// heightLimit 1 draws from the four height-1 types, chair to box; any other value draws from
	/// all six.
	/// </summary>
	public int randomObstacleType(int heightLimit){
		if(heightLimit == 1){
			return (GlobalRes.m_rand.Next()%(TYPE_OBSTACLE_BOX-TYPE_OBSTACLE_CHAIR+1)) + TYPE_OBSTACLE_CHAIR;
		}else{
			return (GlobalRes.m_rand.Next()%TYPE_OBSTACLE_COUNT) + TYPE_OBSTACLE_CHAIR;
		}
	}
	
	/// <summary>
	/// Base gap is a whole number from OBSTACLE_MIN_DISTANCE up to just under
	/// OBSTACLE_MAX_DISTANCE. Level L then subtracts OBSTACLE_DISTANCE_LEVEL_CONSTANT times ((L-1)
	/// mod PAGE_LEVEL_COUNT), and scales the result down by OBSTACLE_DISTANCE_LEVEL_PERCENTAGE for
	/// each page, where the page is (L-1)/PAGE_LEVEL_COUNT.
	/// </summary>
	public float randomNextObstacleDistance(){
		float dist = GlobalRes.m_rand.Next()%(GlobalRes.OBSTACLE_MAX_DISTANCE-GlobalRes.OBSTACLE_MIN_DISTANCE)+GlobalRes.OBSTACLE_MIN_DISTANCE;
		dist -= GlobalRes.OBSTACLE_DISTANCE_LEVEL_CONSTANT*((myGame.myLevel-1)%LevelRes.PAGE_LEVEL_COUNT);
		int pageIndex = (myGame.myLevel-1)/LevelRes.PAGE_LEVEL_COUNT;
		
		dist -= dist*pageIndex*GlobalRes.OBSTACLE_DISTANCE_LEVEL_PERCENTAGE;
		
		return dist;
	}

	/// <summary>
	/// Drawers always get 90 degrees; other types get a multiple of 30 from 0 to 330.
	/// </summary>
	public float randomObstacleRotation(int type){
		if(type == TYPE_OBSTACLE_DRAWER){
			return 90;
		}
		return (GlobalRes.m_rand.Next()%12) * 30;
	}
	
	/// <summary>
	/// Maps a 0..99 draw onto cumulative chances for 1, 2 and 3 lanes; a draw past all three
	/// chances falls back to 1.
	/// </summary>
	public int randomObstacleLineCount(){
		int rand = GlobalRes.m_rand.Next()%100;
		if(rand < GlobalRes.OBSTACLE_LINE1_CHANCE){
			return 1;
		}
		
		rand -= GlobalRes.OBSTACLE_LINE1_CHANCE;
		if(rand < GlobalRes.OBSTACLE_LINE2_CHANCE){
			return 2;
		}
		
		rand -= GlobalRes.OBSTACLE_LINE2_CHANCE;
		if(rand < GlobalRes.OBSTACLE_LINE3_CHANCE){
			return 3;
		}
		
		rand -= GlobalRes.OBSTACLE_LINE3_CHANCE;
		return 1;
	}

	private GameObject loadPrefab(int type){
		string name = string.Empty;
		switch(type){
		case TYPE_OBSTACLE_CHAIR:
			name = "Obstacle/ObChair01christmas";
			break;
		case TYPE_OBSTACLE_BIN:
			name = "Obstacle/ObBin01christmas";
			break;
		case TYPE_OBSTACLE_DRAWER:
			name = "Obstacle/ObDrawer01christmas";
			break;
		case TYPE_OBSTACLE_BOX:
			name = "Obstacle/ObBox01christmas";
			break;
		case TYPE_OBSTACLE_GUY:
			name = "Obstacle/ObGuy01";
			break;
		case TYPE_OBSTACLE_LADY:
			name = "Obstacle/ObLady01";
			break;
		}
		return (GameObject)Resources.Load(name);
	}
	
	private int obstacleTypeToCachedIndex(int type){
		return type-TYPE_OBSTACLE_START;
	}
	
	/// <summary>
	/// Guys and ladies count as height 2; every other type counts as 1.
	/// </summary>
	private static int getObstacleHeight(int type){
		switch(type){
		case TYPE_OBSTACLE_CHAIR:
			return 1;
		case TYPE_OBSTACLE_BIN:
			return 1;
		case TYPE_OBSTACLE_DRAWER:
			return 1;
		case TYPE_OBSTACLE_BOX:
			return 1;
		case TYPE_OBSTACLE_GUY:
			return 2;
		case TYPE_OBSTACLE_LADY:
			return 2;
		}
		return 1;
	}
}
