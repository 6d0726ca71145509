/*
 * Keeps two item collections for its subclasses: per-type pools of prebuilt, inactive Items and an
 * ordered list of active Items. Awake allocates both, so it must run before initCachedItem fills
 * the pools. Items move from a pool to the active list through getCachedItem and putItemToArray.
 * delItem moves them back to the pool recorded in myCachedIndex. While an item is active,
 * findItemByCollider and getOverlapItem query the list and skip entries already marked collided.
 */
using UnityEngine;

public class ObjectBaseManager : MyGameObject {
	public static int MAX_ITEM_COUNT = 600;
	public const int MAX_CACHED_ITEM_TYPE_COUNT = 20;
	public const int MAX_CACHED_ITEM_COUNT = 30;
	
	public int myRange;
	public int myOutViewRange;
	public Item[] myItemArray;
	public int myItemCount;
	public Item[] myCachedArray;
	public int[] myCachedCountArray;
	
	public Shader myDiffuse;

	// Use this for initialization
	public override void Start () {
		base.Start();
		myDiffuse = Shader.Find("Legacy Shaders/Diffuse Fast");
	}
	
	void Awake () {
		myItemArray = new Item[MAX_ITEM_COUNT];
		myItemCount = 0;
		
		// Flat pool storage: pool index k owns slots k*30 through k*30+29 (index 2 uses 60..89),
		// and myCachedCountArray[k] counts how many of those slots are filled.
		myCachedArray = new Item[MAX_CACHED_ITEM_TYPE_COUNT*MAX_CACHED_ITEM_COUNT];
		myCachedCountArray = new int[MAX_CACHED_ITEM_TYPE_COUNT];
		for(int i=0; i<MAX_CACHED_ITEM_TYPE_COUNT; i++){
			myCachedCountArray[i] = 0;
		}
	}
	
	/// <summary>
	/// Builds count instances of prefab as Items of the given type and stores them in pool index;
	/// addCachedItem's result is ignored, so instances beyond 30 per index are not stored. Width
	/// comes from the prefab's renderer bounds, or from its collider when it has no renderer.
	/// </summary>
	public void initCachedItem(GameObject prefab, int index, int count, int type = 0, int para1 = 0){		
		for(int i=0; i<count; i++){
			GameObject go = (GameObject)Instantiate(prefab, new Vector3(0,0,0), Quaternion.identity);
			if(go.rigidbody){
				go.rigidbody.isKinematic = true;
			}
			Item item = createItem(go, type, para1);
			item.findRender();
			item.initParticleSystem();
			item.getAnim();
            if (prefab.renderer) 
                item.myWidth = prefab.renderer.bounds.size.x;
            else
                item.myWidth = prefab.collider.bounds.size.x;

			addCachedItem(item, index);
		}		
	}
	
	/// <summary>
	/// Pushes onto the stack for index and stamps that index on the item, so delItem later returns
	/// it to the same pool; returns false when the pool already holds 30.
	/// </summary>
	public bool addCachedItem(Item item, int index){
		if(myCachedCountArray[index] >= MAX_CACHED_ITEM_COUNT){
			return false;
		}
		item.myCachedIndex = index;
		myCachedArray[index*MAX_CACHED_ITEM_COUNT+myCachedCountArray[index]] = item;
		myCachedCountArray[index]++;
		return true;
	}

	/// <summary>
	/// Pops the most recently added item, so reuse is last-in first-out; returns null when the pool
	/// is empty.
	/// </summary>
	public Item getCachedItem(int index){
		if(myCachedCountArray[index]==0){
			return null;
		}
		myCachedCountArray[index]--;
		return myCachedArray[index*MAX_CACHED_ITEM_COUNT+myCachedCountArray[index]];
	}
	
	/// <summary>
	/// Out-of-range indexes are ignored. Later entries shift down to keep insertion order, so
	/// removing index 1 from [A,B,C] gives [A,C]; loops that delete while iterating must walk
	/// backwards.
	/// </summary>
	public void delItem(int index){		
		if(myItemCount == 0)
			return;
		if(index >= myItemCount)
			return;
		Item item = myItemArray[index];
		item.myGameObject.transform.position = new Vector3(0,0,0);
		if(item.myGameObject.rigidbody){
			item.myGameObject.collider.material.bounciness = 0.5f;
			item.myGameObject.rigidbody.isKinematic = true;
		}
		if(item.myEffectParticle){
			item.myEffectParticle.Stop();
		}
		for(int i=index; i<(myItemCount-1); i++){
			myItemArray[i] = myItemArray[i+1];
		}
		myItemArray[myItemCount-1] = null;
		myItemCount--;
		addCachedItem(item, item.myCachedIndex);
	}
	
	public Item createItem(GameObject obj, int type, int para1){
		Item item = new Item();
		item.myGameObject = obj;
		item.myType = type;
		item.myPara1 = para1;
		return item;
	}
		
	/// <summary>
	/// Resets physics, shader and per-use flags before activation; returns the new active count,
	/// not the item's slot, or -1 once 600 items are active.
	/// </summary>
	public int putItemToArray(Item item){
		if(myItemCount >= MAX_ITEM_COUNT)
			return -1;
		if(item.myGameObject.rigidbody){
			item.myGameObject.collider.material.bounciness = 0.5f;
			item.myGameObject.rigidbody.isKinematic = true;
		}
		if(item.myRenderer){
			item.myRenderer.material.shader = myDiffuse;
		}
		item.myCollided = false;
		item.myFadeFlag = false;
		item.myCoinMagnetFlag = false;
		item.myFadeEndFlag = false;
		if(item.myEffectParticle){
			item.myEffectParticle.Play();
		}
		myItemArray[myItemCount++] = item;
		return myItemCount;
	}
	
	/// <summary>
	/// Skips items already marked collided and marks the match, so a second lookup with the same
	/// collider returns -1.
	/// </summary>
	public int findItemByCollider(Collider c){
		for(int i=0; i<myItemCount; i++){
			Item item = myItemArray[i];
			if(item.myCollided)
				continue;
			if(item.myGameObject == c.gameObject){
				item.myCollided = true;
				return i;
			}
		}
		return -1;		
	}
	
	/// <summary>
	/// Searches newest first. An item matches when pos.x lies within OVERLAP_CHECK_LENGTH of its x,
	/// and the span from pos.z to pos.z+length, widened by OVERLAP_CHECK_MIN_DIST_Z on each side,
	/// meets the item's z centre plus or minus half its bounds depth.
	/// </summary>
	public Item getOverlapItem(Vector3 pos, float length, Item ignoreItem){
		for(int i=myItemCount-1; i>=0; i--){
			Item item = myItemArray[i];
			if(item == ignoreItem)
				continue;
			if(item.myCollided)
				continue;
			float itemX = item.myGameObject.transform.position.x;
			float itemZ = item.myGameObject.transform.position.z;
			float itemW;			
			if(item.myGameObject.renderer)
				itemW = item.myGameObject.renderer.bounds.size.z;
			else
				itemW = item.myGameObject.collider.bounds.size.z;
			if(pos.x < (itemX - GlobalRes.OVERLAP_CHECK_LENGTH) || 
				pos.x > (itemX + GlobalRes.OVERLAP_CHECK_LENGTH)){
				continue;
			}
			if((pos.z - GlobalRes.OVERLAP_CHECK_MIN_DIST_Z) > (itemZ + itemW/2) ||
				(pos.z + GlobalRes.OVERLAP_CHECK_MIN_DIST_Z + length) < (itemZ - itemW/2)){
				continue;
			}
			return item;
		}
		return null;
	}
}
