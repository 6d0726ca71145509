/*
 * Static helpers for language and text. init starts native localization through a function linked
 * into the iOS player, getLang reports the device language, and getItemDesc returns the English
 * shop description for a booster or max-health upgrade at a given level.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class LocalizationManager
{
	/// <summary>
	/// __Internal binds to a symbol linked statically into the app's own binary, as on iOS.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void initLocalization();
	
	public LocalizationManager ()
	{
	}
	
	void Start()
	{
	}
	
	public static void init()
	{
		// Skipped in the macOS editor, where the native function isn't linked and the call would
		// fail.
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			initLocalization();
		}
	}
	
	public static string getLang()
	{
		// systemLanguage.ToString gives the enum name, such as English; only Japanese is mapped,
		// to the code ja, and other languages keep their enum name.
		string lang = Application.systemLanguage.ToString();
		
		if (lang.CompareTo("jp") == 0 || Application.systemLanguage == SystemLanguage.Japanese)
		{
			lang = "ja";
		}
		
		return lang;
	}
	
	/// <summary>
	/// Levels of 1 and below share the level 1 text; levels above 3 and types without text (health,
	/// time, diamond) return an empty string.
	/// </summary>
	public static string getItemDesc(int itemType, int itemLevel)
	{
		switch (itemType)
		{
		case ItemManager.TYPE_MAX_HP:
			if (itemLevel <= 1)
			{
				return "Increase your maximum health to 2";
			}
			else if (itemLevel == 2)
			{
				return "Increase your maximum health to 3";
			}
			else if (itemLevel == 3)
			{
				return "Increase your maximum health to 4";
			}
			break;
			
		case ItemManager.TYPE_SPEED:
			if (itemLevel <= 1)
			{
				return "Increase your speed for 5 seconds";
			}
			else if (itemLevel == 2)
			{
				return "Increase your speed for 10 seconds";
			}
			else if (itemLevel == 3)
			{
				return "Increase your speed for 15 seconds";
			}
			break;
		
		case ItemManager.TYPE_INVINCIBLE:
			if (itemLevel <= 1)
			{
				return "Be invincible for 5 seconds";
			}
			else if (itemLevel == 2)
			{
				return "Be invincible for 10 seconds";
			}
			else if (itemLevel == 3)
			{
				return "Be invincible for 15 seconds";
			}
			break;
		
		case ItemManager.TYPE_COIN_MAGNET:
			if (itemLevel <= 1)
			{
				return "Attracted all coins towards you for 5 seconds";
			}
			else if (itemLevel == 2)
			{
				return "Attracted all coins towards you for 10 seconds";
			}
			else if (itemLevel == 3)
			{
				return "Attracted all coins towards you for 15 seconds";
			}
			break;
			
		case ItemManager.TYPE_BOMB:
			if (itemLevel <= 1)
			{
				return "Removing all obstacles nearby";
			}
			else if (itemLevel == 2)
			{
				return "Removing all obstacles within a short range";
			}
			else if (itemLevel == 3)
			{
				return "Removing all obstacles over a long range";
			}
			break;
			
		case ItemManager.TYPE_COIN_BOMB:
			if (itemLevel <= 1)
			{
				return "Turning all obstacles into gems";
			}
			else if (itemLevel == 2)
			{
				return "Turning all obstacles into yellow gems";
			}
			else if (itemLevel == 3)
			{
				return "Turning all obstacles into red gems";
			}
			break;
		}
		
		return string.Empty;
	}
}
