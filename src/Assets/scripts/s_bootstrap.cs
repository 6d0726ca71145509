/*
 * Sets up the scene on wake. It creates each persistent manager only if no object with that name
 * exists, keeps it across scene loads, then links User, SoundManager and ApplicationLogin into
 * Game and destroys its own object. Setting the names explicitly lets the later GameObject.Find
 * calls match instances that Unity would otherwise name with a "(Clone)" suffix. User data is
 * reloaded from PlayerPrefs every time this runs.
 */
using UnityEngine;

public class s_bootstrap : MonoBehaviour {

	public GameObject prefabGame;
	public GameObject prefabUser;
	public GameObject prefabSoundManager;
	public GameObject prefabApplicationLogin;
	public GameObject prefabStoreKitManager;
	public GameObject prefabAdvertisementManager;
	
	void Awake () {

		//sleep mode

		Application.runInBackground = false;
		
		GameObject target = GameObject.Find("Game");
		if(target == null){
			GameObject obj = (GameObject)Instantiate(prefabGame);
			obj.name = "Game";
			DontDestroyOnLoad(obj);
		}
		
		target = GameObject.Find("User");
		if(target == null){
			GameObject obj = (GameObject)Instantiate(prefabUser);
			obj.name = "User";
			DontDestroyOnLoad(obj);
		}
		
		target = GameObject.Find("SoundManager");
		if(target == null){
			GameObject obj = (GameObject)Instantiate(prefabSoundManager);
			obj.name = "SoundManager";
			DontDestroyOnLoad(obj);
		}

		target = GameObject.Find("ApplicationLogin");
		if(target == null){
			GameObject obj = (GameObject)Instantiate(prefabApplicationLogin);
			obj.name = "ApplicationLogin";
			DontDestroyOnLoad(obj);
		}

		target = GameObject.Find("AdvertisementManager");
		if(target == null){
			GameObject obj = (GameObject)Instantiate(prefabAdvertisementManager);
			obj.name = "AdvertisementManager";
			DontDestroyOnLoad(obj);

			// init runs only when the AdvertisementManager is first created, not when an existing
			// one is found.
			AdvertisementManager obj2 = (AdvertisementManager) obj.GetComponent("AdvertisementManager");
			obj2.init();
		}

		target = GameObject.Find("StoreKitManager");
		if(target == null){
			GameObject objStoreKitManager = (GameObject)Instantiate(prefabStoreKitManager);
			objStoreKitManager.name = "StoreKitManager";
			DontDestroyOnLoad(objStoreKitManager);
		}
		
		
		target = GameObject.Find("Game");
		Game game = (Game) target.GetComponent("Game");
		
		target = GameObject.Find("User");
		User user = (User) target.GetComponent("User");
		// Overwrites the in-memory values with the saved ones. User's Awake has already allocated
		// the arrays this fills.
		user.loadData();
	
		target = GameObject.Find("SoundManager");
		SoundManager soundManager = (SoundManager) target.GetComponent("SoundManager");		
		soundManager.initSource();
			
		target = GameObject.Find("ApplicationLogin");
		ApplicationLogin applicationLogin = (ApplicationLogin) target.GetComponent("ApplicationLogin");
			
		game.myUser = user;	
		game.mySoundManager = soundManager;
		game.myApplicationLogin = applicationLogin;
			
		// Only the bootstrap object is removed, and the managers it created or found remain.
		Destroy(gameObject);
		
	}
}
