/*
 * Lines one side of the corridor with randomly picked decoration props taken from a pool and
 * placed ahead of the main character along z. initDecoration sets up the pool and the first
 * stretch of props. After that, each process call returns props more than myOutViewRange behind
 * the character and places new ones until myNextZ is more than myRange ahead. Each prop's x
 * follows the floor tile under it, read through FloorManager.findFloorX, and myType mirrors x for
 * the left side. Placement stops short of the lobby door in normal mode and steps over the shift
 * line.
 */
using UnityEngine;
public class DecorationManager:ObjectBaseManager {
	public static int DECORATION_TYPE_LEFT=1;
	public static int DECORATION_TYPE_RIGHT=2;
	

	public int myType;
	public float myNextZ;
	public int myReturnGroupCount;

	
	public override void Start () {
		base.Start();
	}
	
	
	public void process(){
		if(!myGame){
			return ;
		}
		// myRange stays zero until initDecoration runs, so this skips work before setup.
		if(myRange==0){
			return;
		}
		for(int i=myItemCount-1;(i>=0);i--){
			Item it=myItemArray[i];
			if( (myGame.myMainChar.transform.position.z - it.myGameObject.transform.position.z ) > myOutViewRange){
				delItem(i);
			}
		}
		
		putDecorationUntilOutRange(myGame.myMainChar.transform.position.z,true);
	}

	public void initDecoration(int range,int outRange,int type){
		myRange =range;
		myOutViewRange=outRange;
		myType=type;
		initCachedItem(loadPrefab(0),0,10,1,0);
		initCachedItem(loadPrefab(1),1,10,1,0);
		initCachedItem(loadPrefab(2),2,5,1,0);
		initCachedItem(loadPrefab(3),3,5,1,0);
		myNextZ=myGame.myMainChar.transform.position.z;
		putDecorationUntilOutRange(myGame.myMainChar.transform.position.z,false);
	}
	public void putDecorationUntilOutRange(float startCheckZ,bool returnFlag){
		float px=0;
		float py=0;
		float nextZcal=myNextZ;
		// The 100-pass cap limits how much one call can place.
		for(int i=0;i<100;i++){
			if((nextZcal-startCheckZ)>myRange){
				break;	
			}
			// In normal mode, nothing is placed within 1 unit before the lobby door.
			if(myGame.myGameMode==Game.GAME_MODE_NORMAL){
				if((myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z-nextZcal)<1){
					break;
				}
			}
			// This call also sets myReturnGroupCount, the number of copies of this prop placed in
			// a row.
			int decoIndex= getRandomizedDecorationIndex();
			for(int j=0;j<myReturnGroupCount;j++){
				Item item=getCachedItem(decoIndex);
				if(item==null){
					// If the pool is empty during per-frame calls (returnFlag true), the whole
					// call ends. During setup only this group ends and the outer loop picks again.
					if(returnFlag){
						return;
					}
					break;
				}
				if(myGame.myCurrShiftLineDistance>0){
					// Within 1 unit of the shift line, the item goes back to the pool and
					// placement jumps 2 units ahead.
					if(Mathf.Abs(nextZcal-myGame.myCurrShiftLineDistance)<1){
						addCachedItem(item,decoIndex);
						myNextZ+=2;
						nextZcal=myNextZ;
						break;
					}
				}
				putItemToArray(item);
				// x is the prop's side offset plus the x of the floor tile under this z.
				px=getDecoX(decoIndex);
				px+=myGame.myFloorManager.findFloorX(nextZcal);
				item.myGameObject.transform.eulerAngles=new  Vector3(0,0,0);
				item.myGameObject.transform.position= new Vector3(px,py,nextZcal);
				// Resetting the euler angles first makes this rotation absolute, not added to the
				// pooled object's old pose.
				item.myGameObject.transform.Rotate(new Vector3(270,getDecoRotation(decoIndex),0));
				
				
				float stepz=getDecoStepZ(decoIndex);
				// Example: with a random start of 1 and a range of 2, a draw of 50 adds 1 +
				// 2*50/100 = 2 units on top of the prop's step.
				float addZ=GlobalRes.DECORATION_RANDOM_START + (GlobalRes.DECORATION_RANDOM_RANGE * (GlobalRes.m_rand.Next()%100))/100f;
				nextZcal= nextZcal+stepz+addZ;
				myNextZ=nextZcal;
				
				if(myGame.myGameMode==Game.GAME_MODE_NORMAL){
					if((myGame.myFloorManager.myItemLobbyDoor.myGameObject.transform.position.z-nextZcal)<1){
						break;
					}
				}
			}
		}
	}
	private float getDecoX(int decoIndex){
		float px=0;
		switch(decoIndex){
			case 0:
				case 1:
				px=GlobalRes.DECORATION_X1;
				break;
			
				case 2:
				case 3:
				// Props 2 and 3 get a random extra offset of up to 0.99 times
				// DECORATION_RANDOM_DIST.
				px=GlobalRes.DECORATION_X2+ GlobalRes.DECORATION_RANDOM_DIST* (GlobalRes.m_rand.Next()%100)/100f;
				break;
		}
		if(myType==DECORATION_TYPE_LEFT){
			px=-px;
		}
		return px;
	}
	private float getDecoStepZ(int decoIndex){
		switch(decoIndex){
			case 0:
				case 1:
				return GlobalRes.DECORATION_STEP_Z1;
			
				case 2:
				case 3:
				return GlobalRes.DECORATION_STEP_Z2;
		}
		return 0;
	}
	private float getDecoRotation(int decoIndex){
		// Prop 1 turns to one of two fixed angles that depend on the side. Every other prop gets a
		// random quarter-turn of 0, 90, 180 or 270.
		if(decoIndex==1){
			int r= GlobalRes.m_rand.Next()%2;
			if(myType==DECORATION_TYPE_LEFT){
				if(r==0){
					return 270;
				}else{
					return 180;
				}
			}else{
				if(r==0){
					return 270;
				}else{
					return 0;
				}
			}
		}else{
			return 90*(GlobalRes.m_rand.Next()%4);
		}
	}
	
	private GameObject loadPrefab(int index){
		string name=""; 
		if(index==0){
			name="decoration/DecoDesk01";
		}if(index==1){
			name="decoration/DecoFile01";
		}if(index==2){
			name="decoration/DecoWater01";
		}if(index==3){
			name="decoration/DecoCopy01";
		}
		return (GameObject)Resources.Load(name);	}
	
	private int getRandomizedDecorationIndex(){
		int r=0;
		int ret=0;
		// r runs from 0 to 99 and is checked against back-to-back chance bands. Example: with
		// chances 40, 30, 20 and 10, r=55 leaves 15 after the first subtraction, so prop 1 is
		// picked with a group of 2 to 4. An r past every band keeps 0 and the previous group
		// count.
		r=GlobalRes.m_rand.Next()%100;
		if(r<=GlobalRes.DECORATION_01_CHANCE){
			ret=0;
			myReturnGroupCount=1+GlobalRes.m_rand.Next()%5;
		}
		r-=GlobalRes.DECORATION_01_CHANCE;
		if(r>0 && r <=GlobalRes.DECORATION_02_CHANCE){
			ret=1;
			myReturnGroupCount=2+GlobalRes.m_rand.Next()%3;
		}
		r-=GlobalRes.DECORATION_02_CHANCE;
		if(r>0 && r <=GlobalRes.DECORATION_03_CHANCE){
			ret=2;
			myReturnGroupCount=1;
		}
		r-=GlobalRes.DECORATION_03_CHANCE;
		if(r>0 && r <=GlobalRes.DECORATION_04_CHANCE){
			ret=3;
			myReturnGroupCount=1;
		}
		r-=GlobalRes.DECORATION_04_CHANCE;
		return ret;
		
	} 

} 
