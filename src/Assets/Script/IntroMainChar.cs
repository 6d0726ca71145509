/*
 * Drives the intro character from IntroBoss's shared countdown. When the countdown runs out, the
 * character switches to "work" with a repeating sound for 4 to 6 seconds. After that, it picks
 * "surf" for 5 to 9 seconds or "sms" for 2 to 3 seconds at random each time and stops the sound,
 * until the door opens again.
 */
using UnityEngine;

public class IntroMainChar : MyGameObject {
	
	private Animation myAnim;
	private float myAnimTime;
	private float mySoundTime;
	private bool myWorkFlag;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		myAnim = (Animation)GetComponent("Animation");
	}
	
	// Update is called once per frame
	void Update () {
		if(IntroBoss.myOpenAnimTime > 0f)
		{
			
			IntroBoss.myOpenAnimTime -= Time.deltaTime;
			
			if(IntroBoss.myOpenAnimTime > 0f)
			{
				return;
			}
			// Setting it to exactly zero keeps later frames in the else branch until IntroBoss
			// sets it again.
			IntroBoss.myOpenAnimTime = 0f;
			
			//play work
			
		
			
			myAnim.CrossFade("work");
			
			myAnimTime = GlobalRes.m_rand.Next() % 3 + 4;
			myWorkFlag = true;
			
			if(myGame.myUser.mySound == GameRes.SOUND_ON)
			{
				audio.Play();
			}
			mySoundTime = 0.03f;
		}
		else
		{
			myAnimTime -= Time.deltaTime;
			mySoundTime -= Time.deltaTime;
			
			if(myAnimTime <= 0f)
			{
				if(GlobalRes.m_rand.Next() % 2 == 0)
				{
					myAnim.CrossFade("surf");
					myAnimTime = GlobalRes.m_rand.Next() % 5 + 5;
				}
				else
				{
					myAnim.CrossFade("sms");
					myAnimTime = GlobalRes.m_rand.Next() % 2 + 2;
				}
				
				audio.Stop();
				myWorkFlag = false;
			}
			else if(myWorkFlag == true && audio.isPlaying == false && mySoundTime <= 0f)
			{
				if(myGame.myUser.mySound == GameRes.SOUND_ON)
				{
					audio.Play();
				}
				mySoundTime += Time.deltaTime;
			}
		}
		
		
	}
}
