/*
 * Lays out one side wall, left or right, ahead of the main character from pooled prefab pieces,
 * and returns pieces to the pool once they fall far enough behind. initWall sets the ranges, fills
 * the pools with pieces chosen by the current level, and places the first stretch. process then
 * runs repeatedly, dropping pieces more than myOutViewRange behind the character and extending the
 * wall to myRange ahead. myNextZ carries the z where the next piece goes from one call to the
 * next. Each piece follows the floor's x at its z, and in normal mode placement stops just past
 * the lobby door.
 */
using UnityEngine;

public class WallManager : ObjectBaseManager {

	/// <summary>
	/// WALL_TYPE_LEFT mirrors the wall to negative x and swaps which cap prefab starts or ends a
	/// diagonal run.
	/// </summary>
	public int myType;
	public float myNextZ;

	public static int WALL_TYPE_LEFT = 1;
	public static int WALL_TYPE_RIGHT = 2;

	/// <summary>
	/// The number of pieces the next run places. getRandomizedWallGroupIndex sets it along with the
	/// group.
	/// </summary>
	public int myReturnGroupCount;

	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	public void process() {
		
		//for restart
		if (myGame == null) return;

		//no floor
		if (myRange == 0) return;

		
		//delete out range;
		for (int i=myItemCount-1;i>=0;i--) {

			Item oneItem = myItemArray[i];
			
			// This is positive when the piece is behind the character.
			float dist = myGame.myMainChar.transform.position.z - oneItem.myGameObject.transform.position.z;
			if (dist > myOutViewRange) {
						
				delItem(i);	
			}
		}
		
		
		// A false returnFlag means an empty pool ends only the current run, not the whole call.
		putWallUntilOutRange(myGame.myMainChar.transform.position.z, false);
				
	}
		
	public void initWall(int range, int outRange, int type) {
		myRange = range;
		myOutViewRange = outRange;
		myType = type;

		// Pool size per group index. Index 2 is the piece mixed into runs, and 5 to 8 are the
		// start and end caps for groups 3 and 4.
		initCachedItem(loadWallGroupPrefab(0), 0, 60);
		initCachedItem(loadWallGroupPrefab(1), 1, 20);
		initCachedItem(loadWallGroupPrefab(3), 3, 20);
		initCachedItem(loadWallGroupPrefab(5), 5, 3);
		initCachedItem(loadWallGroupPrefab(6), 6, 3);
		initCachedItem(loadWallGroupPrefab(4), 4, 20);
		initCachedItem(loadWallGroupPrefab(7), 7, 3);
		initCachedItem(loadWallGroupPrefab(8), 8, 3);
		initCachedItem(loadWallGroupPrefab(2), 2, 8);
		
		myNextZ = myGame.myMainChar.transform.position.z;
		putWallUntilOutRange(myGame.myMainChar.transform.position.z, true);
		
	}
	
	/// <summary>
	/// Places up to 50 runs. Each run picks a group, puts a start cap for groups 3 and 4, lays
	/// myReturnGroupCount pieces, and then puts an end cap. It stops once z is more than myRange
	/// past startCheckZ or, in normal mode, more than 0.4 past the lobby door.
	/// </summary>
	public void putWallUntilOutRange(float startCheckZ, bool returnFlag) {
		
		float xVal = GlobalRes.WALL_X;
		if (myType == WALL_TYPE_LEFT) {
			xVal = -xVal; //for left wall
		}
		float yVal = 0f;
		
		float z = myNextZ;
		
		float x = 0f;
		
		for (int loopCount=0;loopCount<50;loopCount++) {
			if (z - startCheckZ > myRange) {
				break;
			}

			if (myGame.myGameMode == Game.GAME_MODE_NORMAL) {
				if (z - 0.4f > myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z) break;
			}	

			int specialReturnIndex = -1;
			// This reads the run length left by the previous group choice, because the new group
			// is chosen only afterwards. On a coin flip, one random position in the run gets piece
			// 2.
			if ((myReturnGroupCount > 3) && ((GlobalRes.m_rand.Next() % 2) == 0)) {
				specialReturnIndex = GlobalRes.m_rand.Next() % myReturnGroupCount;
			}

			//choose random wall;
			int group = getRandomizedWallGroupIndex();

			//wall02 processing
			int specialIndex = 2;
			
			
			//45 branch
			//wall 096 full
			if (group == 3 || group == 4) {
				
				// For group 3, the left side uses cap 5 to start and 6 to end, and the right side
				// swaps them. Group 4 does the same with 7 and 8.
				int full = 5;
				if (group == 3) {
					if (myType == WALL_TYPE_RIGHT) {
						full = 6;
					}
				}
				else if (group == 4) {
					full = 7;
					if (myType == WALL_TYPE_RIGHT) {
						full = 8;
					}
				}
				Item itemWall = getCachedItem(full);				
				if (itemWall != null) {
					putItemToArray(itemWall);
					x = myGame.myFloorManager.findFloorX(z);
					itemWall.myGameObject.transform.position =  new Vector3(xVal+x,yVal,z);
					if (myType == WALL_TYPE_LEFT) {
						// The left and right rotations differ only in yaw, 270 against 90, so the
						// two walls face each other across the track.
						itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,270f,0f);
					} else if (myType == WALL_TYPE_RIGHT) {
						itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,90f,0f);
					}				
					float wid = itemWall.myWidth;
					z = z + wid;

					myNextZ = z;

					if (myGame.myGameMode == Game.GAME_MODE_NORMAL) {
						if (z - 0.4f > myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z) break;
					}					
				}
				// Capped groups never get the special piece in their run.
				specialReturnIndex = -1;
			}

			
			for (int i=0;i<myReturnGroupCount;i++) {
				
				int realWall = group;
				if (specialReturnIndex == i) {
					realWall = specialIndex;
				}
				
				Item itemWall = getCachedItem(realWall);

				// With returnFlag true, which is the initial fill, an empty pool ends the whole
				// placement. Otherwise it ends only this run, and the end cap is still tried.
				if (itemWall == null) {
					if (returnFlag) {
						return;
					} else {
						break;
					}						
				}
				
				putItemToArray(itemWall);
				
				x = myGame.myFloorManager.findFloorX(z);
				itemWall.myGameObject.transform.position =  new Vector3(xVal+x ,
					yVal, z);
				if (myType == WALL_TYPE_LEFT) {
					itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,270f,0f);
				} else if (myType == WALL_TYPE_RIGHT) {
					itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,90f,0f);
				}


				float wid = itemWall.myWidth;
				
				z = z + wid;				

				myNextZ = z;

				if (myGame.myGameMode == Game.GAME_MODE_NORMAL) {
					if (z - 0.4f > myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z) break;
				}					

			}

			if (myGame.myGameMode == Game.GAME_MODE_NORMAL) {
				if (z - 0.4f > myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z) break;
			}					


			//45 branch
			//wall 0965 end
			if (group == 3 || group == 4) {
				
				int end = 6;
				if (group == 3) {
					if (myType == WALL_TYPE_RIGHT) {
						end = 5;
					}
				}
				else if (group == 4) {
					end = 8;
					if (myType == WALL_TYPE_RIGHT) {
						end = 7;
					}
				}
				
				Item itemWall = getCachedItem(end);				

				if (itemWall != null) {
					putItemToArray(itemWall);
					x = myGame.myFloorManager.findFloorX(z);
					itemWall.myGameObject.transform.position =  new Vector3(xVal+x,yVal,z);
					if (myType == WALL_TYPE_LEFT) {
						itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,270f,0f);
					} else if (myType == WALL_TYPE_RIGHT) {
						itemWall.myGameObject.transform.eulerAngles = new Vector3(270f,90f,0f);
					}				
					float wid = itemWall.myWidth;
					z = z + wid;

					myNextZ = z;
				}
			}
						
		}

	}

	private GameObject loadWallGroupPrefab(int index) { //0 yellow 1 blue
		string path = "Wall/Wall";
		// Picks a letter variant by the level's position within its page. With 5 levels per page,
		// level 7 gives 6 % 5 = 1, so 'b'.
		char ch = (char)('a' + ((myGame.myLevel-1)%LevelRes.PAGE_LEVEL_COUNT));
		if (index == 0){
			path += "01" + ch;
		} else if (index == 1) {
			path += "02" + ch;
		} else if (index == 2) {
			path = "Wall/Wall03";	
			path += ch.ToString();
			return (GameObject)Resources.Load(path);			
		} else if (index == 3) {
			path += "04" + ch;
		} else if (index == 5) {
			path += "05" + ch + "-start";
		} else if (index == 6) {
			path += "05" + ch + "-end";
		} else if (index == 4) {
			// Index 4 loads one prefab shared by every level, with no letter.
			path += "06";
		} else if (index == 7) {
			path += "07" + ch + "-start";
		} else if (index == 8) {
			path += "07" + ch + "-end";
		}
		
 		return (GameObject)Resources.Load(path);		
	}

	/// <summary>
	/// Walks val, from 0 to 99, through consecutive chance bands. With made-up bands of 40 and 20,
	/// val 55 passes the first band, becomes 15 and falls in the second, which gives group 1. Only
	/// the first band includes 0. If no band matches, the result is group 0 and the earlier run
	/// length is kept.
	/// </summary>
	private int getRandomizedWallGroupIndex() {
		int val = GlobalRes.m_rand.Next() % 100;
		int index = 0; //default
		
		//wall1
		if (val <= GlobalRes.WALL_01_CHANCE) {
			index =  0; 
			myReturnGroupCount = 3 + GlobalRes.m_rand.Next()%10;
		}
		val -= GlobalRes.WALL_01_CHANCE;
		
		//wall2
		if (val>0 && val <= GlobalRes.WALL_02_CHANCE) {
			index = 1; 
			myReturnGroupCount = 1 + GlobalRes.m_rand.Next()%3;
		}
		val -= GlobalRes.WALL_02_CHANCE;

		//45
		if (val>0 && val <= GlobalRes.WALL_04_CHANCE) {
			index = 3; 
			myReturnGroupCount = 3 + GlobalRes.m_rand.Next()%10;
		}
		val -= GlobalRes.WALL_04_CHANCE;
		if (val>0 && val <= GlobalRes.WALL_05_CHANCE) {
			index = 4; 
			myReturnGroupCount = 3 + GlobalRes.m_rand.Next()%10;
		}

		if (myGame.myGameMode == Game.GAME_MODE_NORMAL) {
			// Near the end of a normal level, only plain group 0 runs are placed.
			if (myGame.getDistanceLeft() <= (myRange+10) ) {
				index = 0;
				myReturnGroupCount = 3 + GlobalRes.m_rand.Next()%10;
			}
		}

		
		
		return index;
	}

}
