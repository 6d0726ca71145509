// The Unity player's part: level 0 (menu) and level 1 (game) as their scenes hold them, the prefabs that carry
// scripts, and blank placeholder art for every Texture, GUIStyle and AudioClip field, named after the field.
using System;
using System.Reflection;
using UnityEngine;

public static class Levels {
	/// <summary>
	/// Registers a builder for each of the two levels and six runner prefabs keyed
	/// "MainChar/MainChar1" to "MainChar/MainChar6". Each key gets its own MainChar object with
	/// placeholder parts and a "Bip001 Head" child, so no two keys share a runner.
	/// </summary>
	public static void setup(string prefsPath) {
		Host.reset();
		Host.myPrefsPath = prefsPath;
		Host.registerLevel(0, buildMenu);
		Host.registerLevel(1, buildGame);
		for (int i = 1; i <= 6; i++) {
			GameObject head = Host.newPrefab("Bip001 Head");
			GameObject runner = prefab("MainChar", typeof(MainChar));
			Host.addPlaceholderParts(runner);
			// The head is parented only after both objects exist, and the Transform.parent setter
			// keeps the head's world position and angles.
			head.transform.parent = runner.transform;
			Host.registerPrefab("MainChar/MainChar" + i, runner);
		}
	}

	private static void buildMenu() {
		// place returns components in the order of its types, so index 0 is the s_bootstrap
		// script.
		s_bootstrap boot = (s_bootstrap)place(new GameObject("bootstrap"), typeof(s_bootstrap))[0];
		boot.prefabGame = prefab("Game", typeof(Game));
		boot.prefabUser = prefab("User", typeof(User));
		boot.prefabSoundManager = prefab("SoundManager", typeof(SoundManager), typeof(AudioSource));
		// The sound-source prefab is hung on the SoundManager script of the prefab made just
		// above, not on the bootstrap.
		boot.prefabSoundManager.GetComponent<SoundManager>().prefabSoundSource = prefab("SoundSource", typeof(AudioSource));
		boot.prefabApplicationLogin = prefab("ApplicationLogin", typeof(ApplicationLogin));
		// No types are given, so this prefab has only its Transform.
		boot.prefabStoreKitManager = prefab("StoreKitManager");
		boot.prefabAdvertisementManager = prefab("AdvertisementManager", typeof(AdvertisementManager));
		scene("UIMainMenu", typeof(UIMainMenu));
		scene("UILevelMenu", typeof(UILevelMenu));
		scene("UIItemShopMenu", typeof(UIItemShopMenu));
		scene("UICharShopMenu", typeof(UICharShopMenu));
		scene("UIIAPMenu", typeof(UIIAPMenu));
		scene("InGamePurchase", typeof(InGamePurchase));
		scene("IntroBoss", typeof(IntroBoss), typeof(Animation), typeof(AudioSource));
		scene("IntroMainChar", typeof(IntroMainChar), typeof(Animation), typeof(AudioSource));
	}

	private static void buildGame() {
		scene("MainGamePlay", typeof(MainGamePlay));
		scene("ItemManager", typeof(ItemManager));
		scene("FloorManager", typeof(FloorManager));
		scene("ObstacleManager", typeof(ObstacleManager));
		scene("LeftWallManager", typeof(WallManager));
		scene("RightWallManager", typeof(WallManager));
		scene("LeftDecorationManager", typeof(DecorationManager));
		scene("RightDecorationManager", typeof(DecorationManager));
		scene("UIMainGame", typeof(UIMainGame));
		scene("UIPauseGame", typeof(UIPauseGameMenu));
		scene("UIGameOver", typeof(UIGameOver));
		scene("UILevelClearMenu", typeof(UILevelClearMenu));
		scene("UITutorialMenu", typeof(UITutorialMenu));
		scene("Main Camera", typeof(MainCamera));
		scene("Directional light");
	}

	private static void scene(string name, params Type[] types) { place(new GameObject(name), types); }

	private static GameObject prefab(string name, params Type[] types) {
		GameObject go = Host.newPrefab(name);
		place(go, types);
		return go;
	}

	/// <summary>
	/// Adds each type in order and returns the new components in that order. For script types it
	/// then fills every public instance field typed exactly Texture, AudioClip or GUIStyle with a
	/// blank asset named after the field. An array field of those types keeps its length and has
	/// each slot replaced, so a three-slot field icons gets icons[0] to icons[2]; a null array
	/// stays null. The art is set only after AddComponent returns, so whatever runs inside
	/// AddComponent sees these fields unset.
	/// </summary>
	private static Component[] place(GameObject go, params Type[] types) {
		Component[] added = new Component[types.Length];
		for (int i = 0; i < types.Length; i++) {
			added[i] = go.AddComponent(types[i]);
			// Built-in components such as Animation and AudioSource get no art.
			if (!typeof(MonoBehaviour).IsAssignableFrom(types[i])) {
				continue;
			}
			foreach (FieldInfo f in types[i].GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				Array array = f.GetValue(added[i]) as Array;
				if (array != null && isArt(f.FieldType.GetElementType())) {
					for (int j = 0; j < array.Length; j++) {
						array.SetValue(art(f.FieldType.GetElementType(), f.Name + "[" + j + "]"), j);
					}
				} else if (isArt(f.FieldType)) {
					f.SetValue(added[i], art(f.FieldType, f.Name));
				}
			}
		}
		return added;
	}

	/// <summary>
	/// Matches the exact type only, so a field typed Texture2D, for one, is not filled.
	/// </summary>
	private static bool isArt(Type type) { return type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(GUIStyle); }

	private static object art(Type type, string name) {
		if (type == typeof(Texture)) {
			Texture t = new Texture();
			t.name = name;
			return t;
		}
		if (type == typeof(AudioClip)) {
			AudioClip c = new AudioClip();
			c.name = name;
			return c;
		}
		if (type == typeof(GUIStyle)) {
			GUIStyle s = new GUIStyle();
			s.name = name;
			return s;
		}
		// place checks isArt first, so it never reaches this line.
		return null;
	}
}
