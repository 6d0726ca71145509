/*
 * Spawns the chosen main character when the scene wakes, then each frame drives the game: it finds
 * the shared Game first, runs level setup once on the first frame a Game exists, and after that
 * calls the game and advertisement processing.
 */
using UnityEngine;

public class MainGamePlay : MyGameObject {

	public static int MAX_OBJECT_COUNT = 20;

	public GameObject testPrefab;
	public GameObject testLight;
	public int myObjectCount;
	public Object[] myObjectArray;
	
	public bool myStartGameFlag = false;
	public int frameFreq = 30;

	void Awake () {
		base.Start();

		// Resource names are one-based, so a current character index of 0 loads MainChar1.
		string resName = "MainChar/MainChar" + (myGame.myUser.myCurrMainChar+1);
		GameObject go = (GameObject)Resources.Load(resName);
		GameObject mainChar = (GameObject)Instantiate(go);
		mainChar.name = "MainChar";		
		mainChar.transform.Rotate(new Vector3(0,90,0));	
	}

	public override void Start () {
		base.Start();

		testLight = GameObject.Find("Directional light");
		myStartGameFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!myGame){
			return;
		}

		if(!myStartGameFlag){
			myGame.initLevel();					
		}
		myStartGameFlag = true;

	
		myGame.process();
		AdvertisementManager.process();
	}
}
