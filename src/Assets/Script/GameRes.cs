/*
 * Integer constants for sound on and the lanes: center 0, left 1, right 2.
 */
using UnityEngine;

public class GameRes
{
	// sound (User.mySound)
	static public int SOUND_ON = 1;
	
	// line
	static public int LINE_CENTER = 0;
	static public int LINE_LEFT = 1;
	static public int LINE_RIGHT = 2;
}
