/*
 * Static per-level tables for 20 levels, indexed from level 1, with lookups for track length, time
 * limit and the star rating earned from the time left.
 */
using UnityEngine;

public class LevelRes
{
	public static int LEVEL_COUNT = 20;
	public static int LEVEL_MAX_STAR = 5;
	public static int PAGE_LEVEL_COUNT = 5;
	
	public static float LEVEL_STAR_MAX_PERCENTAGE = 30;
	
	public static int[] LEVEL_LENGTH = {
		200,
		400,
		600,
		800,
		1000,
		200,
		400,
		600,
		800,
		1000,
		200,
		400,
		600,
		800,
		1000,
		200,
		400,
		600,
		800,
		1000,
		};
		
	public static int[] LEVEL_TIME = {
		45,
		80,
		105,
		120,
		140,
		35,
		55,
		80,
		95,
		115,
		30,
		50,
		70,
		85,
		100,
		25,
		45,
		60,
		75,
		85,
		};	
		
	public static int[] LEVEL_END_COIN = {
		250,
		500,
		750,
		1000,
		1250,
		500,
		750,
		1000,
		1250,
		1500,
		750,
		1000,
		1250,
		1500,
		1750,
		1000,
		1250,
		1500,
		1750,
		2000,
		};	
		
	public LevelRes()
	{
	}
	
	/// <summary>
	/// Levels are 1-based; outside 1 to LEVEL_COUNT it returns 99999999, which works as an
	/// unlimited length.
	/// </summary>
	public static int getLevelLength(int level)
	{
		if (level <= 0)
		{
			return 99999999;
		}
		
		if (level > LEVEL_COUNT)
		{
			return 99999999;
		}
	
		return LEVEL_LENGTH[level - 1];
	}
	
	/// <summary>
	/// Same range rule as getLevelLength, giving an unlimited time outside the table.
	/// </summary>
	public static int getLevelTime(int level)
	{
		if (level <= 0)
		{
			return 99999999;
		}
		
		if (level > LEVEL_COUNT)
		{
			return 99999999;
		}
	
		return LEVEL_TIME[level - 1];
	}
	
	/// <summary>
	/// Finishing with 30% or more of the level time left gives 5 stars; below that, the share is
	/// split into four bands for 1 to 4 stars. Example: level 1 (45 s) with 9 s left is 66.7% of
	/// the 30% mark, divided by 25 gives 2.67, so 3 stars.
	/// </summary>
	public static int getLevelStar(int level, float timeLeft)
	{
		float percentage = timeLeft * 100 / LEVEL_TIME[level - 1] * 100 / LEVEL_STAR_MAX_PERCENTAGE;
		
		percentage /= (100F / (LEVEL_MAX_STAR - 1));
		
		if (percentage >= (LEVEL_MAX_STAR - 1))
		{
			return LEVEL_MAX_STAR;
		}
		
		return 1 + (int)percentage;
	}

	void Start() {
	
	}
}
