/*
 * Formats a time in seconds as minutes and two-digit seconds for display, using only the static
 * helper.
 */
using UnityEngine;

public class GlobalFunction {
	
	public GlobalFunction()
	{
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	static public string minutesToString(float time)
	{
		int minutes;
		int seconds;
		string result;
		
		minutes = Mathf.FloorToInt(time/60);
		seconds = Mathf.FloorToInt(time-minutes*60);
		result = minutes.ToString()+":";
		// Zero and single-digit seconds are padded, so 65.7 gives 1 minute and 5 seconds, shown as
		// "1:05".
		if(seconds == 0)
		{
			result += "00";
		}
		else if(seconds < 10)
		{
			result = result + "0" +seconds.ToString();
		}
		else
		{
			result = result + seconds.ToString();
		}
		return result;
	}
	
	
}
