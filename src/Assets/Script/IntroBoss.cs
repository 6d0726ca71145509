/*
 * Loops a door animation on the intro screen. A timer plays "open" at random intervals of 10 to 29
 * seconds and sets a half-second static countdown that IntroMainChar reads. It also schedules the
 * door-open sound 0.4 s later and the close sound 3.5 s after that, each only when sound is on.
 */
using UnityEngine;

public class IntroBoss : MyGameObject {
	
	static public float myOpenAnimTime;
	private Animation myAnim;
	public float myOpenTime = 2f;
	public AudioClip myDoorOpenSound;
	public AudioClip myDoorCloseSound;
	private int myNextSound;
	private float mySoundTime;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		myAnim = (Animation)GetComponent("Animation");
		
	}
	
	// Update is called once per frame
	void Update () {
		myOpenTime -= Time.deltaTime;
		mySoundTime -= Time.deltaTime;
		if(myOpenTime < 0f)
		{
			myOpenAnimTime = 0.5f;
			myAnim.Play("open");
			myNextSound = 1;
			mySoundTime = 0.4f;
			myOpenTime = GlobalRes.m_rand.Next() % 20 + 10;
		}
		if(myNextSound == 1)
		{
			if(mySoundTime <=0f)
			{
				if(myGame.myUser.mySound == GameRes.SOUND_ON)
				{
					audio.PlayOneShot(myDoorOpenSound);
				}
				myNextSound = 2;	
				mySoundTime = 3.5f;
			}
		}
		else if(this.myNextSound == 2)
		{
			if(mySoundTime <=0f)
			{
				if(myGame.myUser.mySound == GameRes.SOUND_ON)
				{
					audio.PlayOneShot(myDoorCloseSound);
				}
				myNextSound = 0;	
			}
		}
	}
}
