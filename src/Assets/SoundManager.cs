/*
 * Plays every game sound through three kinds of AudioSource. Short effects rotate over three
 * one-shot sources. One looping source carries the current speed, magnet or invincible effect. The
 * component's own source plays title or game music. initSource must run before any play call,
 * because it creates the one-shot and loop sources. Calls that start playback do nothing unless
 * the user's sound setting is on, but the stop and pause calls run regardless.
 */
using UnityEngine;

public class SoundManager : MyGameObject {
	
	/// <summary>
	/// Type codes pick clips in playSound and playEffectLoopSound; SPEED, MAGNET and INVINCIBLE are
	/// used only by the looping source, and codes with no branch play nothing.
	/// </summary>
	public static int TYPE_BUTTON = 1;
	public static int TYPE_JUMP = 2;
	public static int TYPE_MOVE = 3;
	public static int TYPE_HIT = 4;
	public static int TYPE_FALL = 5;	
	public static int TYPE_WIN = 6;
	public static int TYPE_TIMEOUT = 7;
	public static int TYPE_GET_COIN = 8;
	public static int TYPE_GET_HEALTH = 9;
	public static int TYPE_GET_GEM = 10;
	public static int TYPE_GET_TIME = 11;
	public static int TYPE_GET_OTHER = 12;
	public static int TYPE_USE_BOMB = 13;
	public static int TYPE_USE_COIN_BOMB = 14;
	public static int TYPE_DOOR_CLOSE = 15;
	public static int TYPE_TYPING = 16;
	public static int TYPE_SELECT = 17;
	public static int TYPE_UPGRADE = 18;
	public static int TYPE_COUNT_DOWN = 19;
	public static int TYPE_TIME_OUT_COUNT_DOWN = 20;
	public static int TYPE_SPEED = 21;
	public static int TYPE_MAGNET = 22;
	public static int TYPE_INVINCIBLE = 23;
	public static int TYPE_LAND = 24;
	public static int TYPE_START = 25;
	public static int TYPE_EFFECT_COUNT_DOWN = 26;
	public static int TYPE_HIT_MALE = 27;
	public static int TYPE_HIT_FEMALE = 28;
	
	public AudioClip myButtonSound;
	public AudioClip myTitleMusic01;
	public AudioClip myTitleMusic02;
	public AudioClip myGameMusic01;
	public AudioClip myGameMusic02;
	public AudioClip myJumpSound;
	public AudioClip myLandSound;
	public AudioClip myMoveSound;
	public AudioClip myHitSound;
	public AudioClip myFallSound;
	public AudioClip myWinSound;
	public AudioClip myTimeoutSound;
	public AudioClip myHitMaleSound;
	public AudioClip myHitFemaleSound;
	public AudioClip myGetCoinSound;
	public AudioClip myGetHealthSound;
	public AudioClip myGetGemSound;
	public AudioClip myGetTimeSound;
	public AudioClip myGetOtherSound;
	public AudioClip myUseBombSound;
	public AudioClip myUseCoinBombSound;
	public AudioClip mySpeedSound;
	public AudioClip myMagnetSound;
	public AudioClip myInvincibleSound;
	public AudioClip myDoorCloseSound;
	public AudioClip mySelectSound;
	public AudioClip myUpgradeSound;
	public AudioClip myCountDownSound;
	public AudioClip myTimeOutCountDownSound;
	public AudioClip myStartSound;
	public AudioClip myEffectCountDownSound;
	public AudioSource myEffectLoopSource;
	
	/// <summary>
	/// One-shot sources used in turn, so overlapping sounds go to different sources; myAudioIndex
	/// names the next one to use.
	/// </summary>
	public AudioSource[] myAudioArray = new AudioSource[3];
	public int myAudioIndex;
	
	public GameObject prefabSoundSource;
	
	/// <summary>
	/// Type of the running loop effect, or 0 when none; resumeMusic uses it to decide whether to
	/// restart the loop.
	/// </summary>
	public int myCurrLoopEffect;

	// Use this for initialization
	public override void Start () {
		base.Start();		
	}
	
	/// <summary>
	/// Creates three one-shot sources and one looping source from prefabSoundSource, all kept alive
	/// across scene loads, and resets the rotation to the first source.
	/// </summary>
	public void initSource(){
		GameObject go;
		for(int i=0; i<3; i++){
			go = (GameObject)Instantiate(prefabSoundSource);
			GameObject.DontDestroyOnLoad(go);
			myAudioArray[i] = go.audio;
		}
		myAudioIndex = 0;
		go = (GameObject)Instantiate(prefabSoundSource);
		myEffectLoopSource = go.audio;
		myEffectLoopSource.loop = true;
		GameObject.DontDestroyOnLoad(go);
	}
	
	/// <summary>
	/// The rotation advances 0, 1, 2, 0 even when type matches no clip; the move sound plays at
	/// half volume.
	/// </summary>
	public void playSound(int type){
		if(myGame.myUser.mySound != GameRes.SOUND_ON){
			return;
		}
		AudioSource source = myAudioArray[myAudioIndex];
		myAudioIndex++;
		myAudioIndex %= 3;
		if(type == TYPE_BUTTON){
			source.PlayOneShot(myButtonSound);
		}else if(type == TYPE_JUMP){
			source.PlayOneShot(myJumpSound);
		}else if(type == TYPE_LAND){
			source.PlayOneShot(myLandSound);
		}else if(type == TYPE_MOVE){
			source.PlayOneShot(myMoveSound, 0.5f);
		}else if(type == TYPE_HIT){
			source.PlayOneShot(myHitSound);
		}else if(type == TYPE_FALL){
			source.PlayOneShot(myFallSound);
		}else if(type == TYPE_WIN){
			source.PlayOneShot(myWinSound);
		}else if(type == TYPE_TIMEOUT){
			source.PlayOneShot(myTimeoutSound);
		}else if(type == TYPE_HIT_MALE){
			source.PlayOneShot(myHitMaleSound);
		}else if(type == TYPE_HIT_FEMALE){
			source.PlayOneShot(myHitFemaleSound);
		}else if(type == TYPE_GET_COIN){
			source.PlayOneShot(myGetCoinSound);
		}else if(type == TYPE_GET_HEALTH){
			source.PlayOneShot(myGetHealthSound);
		}else if(type == TYPE_GET_GEM){
			source.PlayOneShot(myGetGemSound);
		}else if(type == TYPE_GET_TIME){
			source.PlayOneShot(myGetTimeSound);
		}else if(type == TYPE_GET_OTHER){
			source.PlayOneShot(myGetOtherSound);
		}else if(type == TYPE_USE_BOMB){
			source.PlayOneShot(myUseBombSound);
		}else if(type == TYPE_USE_COIN_BOMB){
			source.PlayOneShot(myUseCoinBombSound);
		}else if(type == TYPE_DOOR_CLOSE){
			source.PlayOneShot(myDoorCloseSound);
		}else if(type == TYPE_SELECT){
			source.PlayOneShot(mySelectSound);
		}else if(type == TYPE_UPGRADE){
			source.PlayOneShot(myUpgradeSound);
		}else if(type == TYPE_COUNT_DOWN){
			source.PlayOneShot(myCountDownSound);
		}else if(type == TYPE_TIME_OUT_COUNT_DOWN){
			source.PlayOneShot(myTimeOutCountDownSound);
		}else if(type == TYPE_START){
			source.PlayOneShot(myStartSound);
		}else if(type == TYPE_EFFECT_COUNT_DOWN){
			source.PlayOneShot(myEffectCountDownSound);
		}
	}
	
	/// <summary>
	/// A type outside the three loop effects keeps whatever clip was last assigned and replays it,
	/// and that type is still recorded as current.
	/// </summary>
	public void playEffectLoopSound(int type){
		if(myGame.myUser.mySound != GameRes.SOUND_ON){
			return;
		}
		if(type == TYPE_SPEED){
			myEffectLoopSource.clip = mySpeedSound;
		}else if(type == TYPE_MAGNET){
			myEffectLoopSource.clip = myMagnetSound;
		}else if(type == TYPE_INVINCIBLE){
			myEffectLoopSource.clip = myInvincibleSound;
		}
		myEffectLoopSource.loop = true;
		myEffectLoopSource.Play();
		myCurrLoopEffect = type;
	}
	
	/// <summary>
	/// Clearing the recorded type stops resumeMusic from restarting the loop.
	/// </summary>
	public void stopEffectLoopSound(){
		myEffectLoopSource.Stop();
		myCurrLoopEffect = 0;
	}
	
	/// <summary>
	/// Returns early while the music source is already playing, so current music is never cut off;
	/// even levels get the first title track and odd levels the second.
	/// </summary>
	public void playTitleMusic(){
		if(myGame.myUser.mySound != GameRes.SOUND_ON){
			return;
		}
		if(audio.isPlaying){
			return;
		}
		int type = myGame.myLevel%2;
		if(type == 0){
			audio.clip = myTitleMusic01;
		}else{
			audio.clip = myTitleMusic02;
		}
		audio.Play();
	}
	
	public void playGameMusic(){
		if(myGame.myUser.mySound != GameRes.SOUND_ON){
			return;
		}
		if(audio.isPlaying){
			return;
		}
		// Picks either game track at random and sets it to loop.
		if(GlobalRes.m_rand.Next()%2 == 0){
			audio.clip = myGameMusic01;
		}else{
			audio.clip = myGameMusic02;
		}
		audio.loop = true;
		audio.Play();
	}
	
	public void stopMusic(){
		audio.Stop();
		myEffectLoopSource.Stop();
	}
	
	public void pauseMusic(){
		audio.Pause();
		myEffectLoopSource.Pause();
	}
	
	/// <summary>
	/// Replays whatever clip is loaded on the music source, and restarts the loop source only when
	/// an effect was active.
	/// </summary>
	public void resumeMusic(){
		if(myGame.myUser.mySound != GameRes.SOUND_ON){
			return;
		}
		audio.Play();
		if(myCurrLoopEffect > 0){
			myEffectLoopSource.Play();
		}
	}
}
