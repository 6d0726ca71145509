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
		int i1;
		int i2;
		string result;
		
		i1 = Mathf.FloorToInt(time/60);
		i2 = Mathf.FloorToInt(time-i1*60);
		result = i1.ToString()+":";
		if(i2 == 0)
		{
			result += "00";
		}
		else if(i2 < 10)
		{
			result = result + "0" +i2.ToString();
		}
		else
		{
			result = result + i2.ToString();
		}
		return result;
	}
	
	
}
