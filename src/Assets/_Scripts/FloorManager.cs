/*
 * Lays pooled floor tiles end to end along z ahead of the main character and removes tiles left
 * far behind. In normal mode it also places a lobby floor and an animated door at the end of the
 * level. initFloor sets the ranges, fills the pool, lays tiles and places the lobby. After that,
 * process repeats the removal and laying on each call and opens the door when the character gets
 * close. Each tile's x follows the game's current or previous center line, depending on the shift
 * line, and DecorationManager reads that x back through findFloorX.
 */
using UnityEngine;
public class FloorManager:ObjectBaseManager {
	public float myNextZ;
	public Item myItemLobbyDoor;
	public bool myLobbyDoorFlag;
	
	public override void Start () {
		base.Start();
	}
	
	
	public void process(){
		if(!myGame){
			return ;
		}
		if(myRange==0){
			return;
		}
		for(int i=myItemCount-1;(i>=0);i--){
			Item it=myItemArray[i];
			if( (myGame.myMainChar.transform.position.z - it.myGameObject.transform.position.z ) > myOutViewRange){
				delItem(i);
			}
		}		
		putFloorUntilOutRange(myGame.myMainChar.transform.position.z);
		processLobbyDoor();
	}
	public void initFloor(int range,int outRange){
		myRange =range;
		myOutViewRange=outRange;
		GameObject obj=loadFloorPrefab();
		initCachedItem(obj , 0,20,1,0);
		initCachedItem(loadFloorLobbyPrefab(),1,1,1,0);
		initCachedItem(loadLobbyDoorPrefab(),2,1,1,0);
		// Starting 2 units behind the character puts floor under it from the first frame.
		myNextZ = myGame.myMainChar.transform.position.z -2;
		putFloorUntilOutRange(myGame.myMainChar.transform.position.z);
		initLobby();
	}
	public void initLobby(){
		if(myGame.myGameMode!=Game.GAME_MODE_NORMAL){
			return;
		}
		// Pool slots 1 and 2 hold the lobby floor and door prefabs loaded in initFloor.
		Item item=getCachedItem(1);
		putItemToArray(item);
		// The lobby sits at the level length plus the character start position minus 0.4, and the
		// door sits 4.013456 units before it.
		float stz=LevelRes.getLevelLength(myGame.myLevel)+GlobalRes.CHAR_START_POS-0.4f;
		item.myGameObject.transform.eulerAngles=new  Vector3(0,0,0);
		item.myGameObject.transform.Rotate(new Vector3(0,270,0));
		item.myGameObject.transform.position= new Vector3(0,0,stz);
		
		item=getCachedItem(2);
		putItemToArray(item);
		this.myItemLobbyDoor=item;
		this.myLobbyDoorFlag=false;
		item.myGameObject.transform.eulerAngles=new  Vector3(0,0,0);
		item.myGameObject.transform.Rotate(new Vector3(0,270,0));
		item.myGameObject.transform.position= new Vector3(0,0,stz-4.013456f);
	
	}
	public float findFloorX(float z){
		// Scans from the newest item back for one whose renderer bounds contain z and returns its
		// x. Items without a renderer are skipped, and 0 comes back when nothing matches.
		for(int i=myItemCount-1;(i>=0);i--){
			Item it=myItemArray[i];
			if(it.myGameObject.renderer==null){
				continue;
			}			
			if(it.myGameObject.renderer.bounds.min.z <= z){
				if(it.myGameObject.renderer.bounds.max.z >= z){
					return it.myGameObject.transform.position.x;
				}
			}
		}
		return 0;
	}
	public void processLobbyDoor(){
		if(myGame.myGameMode!=Game.GAME_MODE_NORMAL){
			return;
		}
		// The flag makes the door animation start only once, at triple speed, as the character
		// comes within 4 units.
		if(myLobbyDoorFlag){
			return;
		}
	
		float dz=myItemLobbyDoor.myGameObject.transform.position.z-myGame.myMainChar.transform.position.z;
		if(dz<4){
			myItemLobbyDoor.myAnim.Play("Take 001");
			myItemLobbyDoor.myAnim["Take 001"].speed =3;
			myLobbyDoorFlag=true;
		}
	}
	public void putFloorUntilOutRange(float startCheckZ){
		float px=0;
		float py=0;
		float nextZcal=myNextZ;
		for(int i=0;i<100;i++){
			if(( nextZcal-startCheckZ)>myRange){
				break;	
			}
			Item item=getCachedItem(0);
			if(item==null){
				break;	
			}
			putItemToArray(item);
			// Tiles at or past the shift line use the new center line and earlier tiles use the
			// old one. With no shift line active, every tile uses the old one.
			if(myGame.myCurrShiftLineDistance>0){
				if(nextZcal >=myGame.myCurrShiftLineDistance){
					px=myGame.myAddItemCenterLine;
				}else{
					px=myGame.myOldAddItemCenterLine;
				}
			}else{
				px=myGame.myOldAddItemCenterLine;
			}
			item.myGameObject.transform.eulerAngles=new  Vector3(0,0,0);
			item.myGameObject.transform.Rotate(new Vector3(270,0,0));
			item.myGameObject.transform.position= new Vector3(px,py,nextZcal-item.myGameObject.renderer.bounds.min.z);
            // Each tile moves nextZcal forward by its own depth along z, so tiles of different
            // lengths line up end to end.
            float length = item.myGameObject.renderer.bounds.size.z;
			nextZcal= nextZcal+length;
			myNextZ=nextZcal;
		}
	}
	private GameObject loadFloorPrefab(){
		string name="Floor/Floor01";
		// The level picks a letter suffix that cycles every PAGE_LEVEL_COUNT levels: level 1 gives
		// 'a', level 2 gives 'b', and so on.
		char floorchar=(char)(97 +  (myGame.myLevel-1) % LevelRes.PAGE_LEVEL_COUNT);
		name=name + floorchar;
		return (GameObject)Resources.Load(name);
	}
	private GameObject loadFloorLobbyPrefab(){
		string name="Floor/LobbyFloor";
		return (GameObject)Resources.Load(name);
	}
	private GameObject loadLobbyDoorPrefab(){
		string name="Floor/LobbyDoor";
		char floorchar=(char)(97 +  (myGame.myLevel-1) % LevelRes.PAGE_LEVEL_COUNT);
		name=name + floorchar;
		return (GameObject)Resources.Load(name);
	}

}
