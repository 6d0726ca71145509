/*
 * Drives the player character as a runner: gravity and jumps on Y, forward speed that eases toward
 * the game's move speed on Z, and lane changes toward a target X, with reactions to item and
 * obstacle triggers. init must run first; it calls Start, caches the Animation, queues the push
 * clip, places the character at the start, and builds the power-up effect objects and head
 * accessory from the user's item levels. process advances everything by Time.deltaTime, so it is
 * meant to run once per frame, and it reads myGame's pause flag and game state to decide which
 * steps run. Clips go through a one-slot queue that processAnimation drains, and effect objects
 * are created once, parented to the character while active and dropped back to the world origin
 * when removed, which pause and resume test to find the active ones.
 */
using UnityEngine;


public class MainChar : MyGameObject
{
	/// <summary>
	/// Clip names given to playAnim, CrossFade and playNextAnimation; they must match clip names on
	/// the character's Animation component.
	/// </summary>
	static public string ANIM_HIT = "hit";
	static public string ANIM_PUSH = "push";
	static public string ANIM_SLIDE = "slide";
	static public string ANIM_JUMP = "jump";
	static public string ANIM_RUSH = "rush";
	static public string ANIM_FALL01 = "fall01";
	static public string ANIM_FALL02 = "fall02";
	static public string ANIM_TIMEOUT01 = "timeout01";
	static public string ANIM_TIMEOUT02 = "timeout02";
	static public string ANIM_WIN01 = "win01";
	static public string ANIM_WIN02 = "win02";

	/// <summary>
	/// Queue index that marks the slide clip; processAnimation alternates index 2 (push) with this
	/// one, so the run loops push, slide, push.
	/// </summary>
	static public int ANIM_RUN_INDEX = 3;

	/// <summary>
	/// Speeds in units per second, each scaled by Time.deltaTime before translating; X carries the
	/// sign of the lane move, Y changes by GRAVITY while airborne, Z is forward speed.
	/// </summary>
	public float myVelocityX;
	public float myVelocityY;
	public float myVelocityZ;
	/// <summary>
	/// Lane the character slides toward; moveLeft and moveRight set it to -MOVE_STEP, 0 or
	/// MOVE_STEP, and processVelocity snaps X onto it once passed.
	/// </summary>
	public float myTargetX;

	/// <summary>
	/// Seconds of grace left after a hit; while above zero an obstacle only halves forward speed.
	/// Counted down in process and floored at 0.
	/// </summary>
	public float myHitInvincibleTime;
	
	/// <summary>
	/// For each power-up: a model with an Animation, a particle object with its ParticleSystem, and
	/// the clip name picked by item level in initEffect. The shoe effect has only a model and a
	/// clip.
	/// </summary>
	public GameObject myEffectModelInvincible;
	public GameObject myEffectInvincible;
	public ParticleSystem myEffectSystemInvincible;
	public string myEffectAnimInvincible;
	public GameObject myEffectModelMagnet;
	public GameObject myEffectMagnet;
	public ParticleSystem myEffectSystemMagnet;
	public string myEffectAnimMagnet;
	public GameObject myEffectModelShoe;
	public string myEffectAnimShoe;
	public GameObject myEffectBomb;
	public GameObject myEffectModelBomb;
	public ParticleSystem myEffectSystemBomb;
	public string myEffectAnimBomb;
	public GameObject myEffectCoinBomb;
	public GameObject myEffectModelCoinBomb;
	public ParticleSystem myEffectSystemCoinBomb;
	public string myEffectAnimCoinBomb;

	/// <summary>
	/// myCurrAnim is the clip last started; the myNext fields hold a clip that processAnimation
	/// cross-fades into once myNextAnimDuration seconds run out, and a duration of 0 or less means
	/// nothing is queued.
	/// </summary>
	public Animation myAnim;
	/// <summary>
	/// Set to 4 by jump; processAnimation plays the land sound when the next queued clip starts
	/// while it is 4, then resets it to 0.
	/// </summary>
	public int myCurrAnimIndex = 0;
	public string myCurrAnim;
	public string myNextAnim;
	public int myNextAnimIndex = 0;
	public float myNextAnimDuration = 0;

	public void init()
	{
		// Start is called directly so its setup is done before the rest of init reads myGame.
		Start();
		
		myAnim = (Animation)GetComponent("Animation");

		// Push is queued with a near-zero delay, so the first processAnimation tick cross-fades
		// into it, and index 2 makes the push/slide loop follow.
		myNextAnim = ANIM_PUSH;
		myNextAnimIndex = 2;
		myNextAnimDuration = 0.0001f;
		myCurrAnim = ANIM_PUSH;

		// Centre lane (x 0), on the floor, at the start position along Z.
		transform.position = new Vector3(0, 0, GlobalRes.CHAR_START_POS);

		initEffect();
		initAttachItem();

	}
	
	/// <summary>
	/// Loads the head accessory chosen by myCurrMainCharHeadItem and parents it to the head bone; 0
	/// returns at once, and a value outside 1 to 4 attaches nothing.
	/// </summary>
	private void initAttachItem()
	{
		if (myGame.myUser.myCurrMainCharHeadItem == 0)
		{
			return;
		}
		
		Object tmp = null;
		switch (myGame.myUser.myCurrMainCharHeadItem)
		{
		case 1:
			tmp = Resources.Load("Accessories/XmasHat01");
			Object attachTo1 = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
			attachItemTo(attachTo1, "Bip001 Head");
			break;

		case 2:
			tmp = Resources.Load("Accessories/ReindeerHorns01");
			Object attachTo2 = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
			attachItemTo(attachTo2, "Bip001 Head");
			break;

		case 3:
			tmp = Resources.Load("Accessories/AngelHalo01");
			Object attachTo3 = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
			attachItemTo(attachTo3, "Bip001 Head");
			break;

		case 4:
			tmp = Resources.Load("Accessories/BearHat01");
			Object attachTo4 = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
			attachItemTo(attachTo4, "Bip001 Head");
			break;
		}
	}
	
	/// <summary>
	/// Parents the instance to the named bone and zeroes its local offset and rotation so it sits
	/// on the bone; if the bone is not found the object stays unparented at the world origin, where
	/// it was instantiated.
	/// </summary>
	private void attachItemTo(Object tmp, string boneName)
	{
		GameObject attachTo = (GameObject)tmp;

		Transform findBone = findTransformInChild(transform, boneName);
		if (findBone == null)
		{
			return;
		}

		attachTo.transform.parent = findBone;

		attachTo.transform.localPosition = new Vector3(0, 0, 0);
		attachTo.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Depth-first search: each child is compared, then its whole subtree, before the next sibling,
	/// so the first match in that order wins. trans itself is not compared, and null comes back
	/// when no descendant has the name.
	/// </summary>
	private Transform findTransformInChild(Transform trans, string boneName)
	{
		foreach (Transform child in trans)
		{
			if (child.gameObject.name == boneName)
			{
				return child;
			}
			Transform bone = findTransformInChild(child, boneName);
			if (bone != null)
			{
				return bone;
			}
		}
		return null;
	}

	/// <summary>
	/// Creates one instance of each effect prefab and picks clip names by user item level: index 1
	/// invincible, 2 magnet, 0 shoe, 4 bomb, 3 coin bomb. A level of 1 or less picks the 01 assets,
	/// 2 the 02 assets, 3 the 03 assets; each model's Animation is stopped so it stays idle until
	/// an add method plays it.
	/// </summary>
	private void initEffect()
	{
		Object tmp = null;
		if (myGame.myUser.myItemLevel[1] <= 1)
		{
			//Animation.
			myEffectAnimInvincible = "EffectHat01a";

			//Particle.
			tmp = Resources.Load("Effect/EffectHat01p");
		}
		else if (myGame.myUser.myItemLevel[1] <= 2)
		{
			//Animation.
			myEffectAnimInvincible = "EffectHat02a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectHat02p");
		}
		else if (myGame.myUser.myItemLevel[1] <= 3)
		{
			//Animation.
			myEffectAnimInvincible = "EffectHat03a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectHat03p");
		}

		Object attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);

		myEffectInvincible = (GameObject)attachTo;

		Component findEffect = myEffectInvincible.GetComponent("ParticleSystem");
		myEffectSystemInvincible = (ParticleSystem)findEffect;

		// The invincible model prefab is the same at every level; only the clip name and the
		// particle prefab vary.
		tmp = Resources.Load("Effect/EffectHat01m");
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		myEffectModelInvincible = (GameObject)attachTo;

		Animation findAnim = (Animation)myEffectModelInvincible.GetComponent("Animation");
		findAnim.Stop();
		
		if (myGame.myUser.myItemLevel[2] <= 1)
		{
			//Animation.
			myEffectAnimMagnet = "EffectMagnet01a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectMagnet01p");
		}
		else if (myGame.myUser.myItemLevel[2] <= 2)
		{
			//Animation.
			myEffectAnimMagnet = "EffectMagnet02a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectMagnet02p");
		}
		else if (myGame.myUser.myItemLevel[2] <= 3)
		{
			//Animation.
			myEffectAnimMagnet = "EffectMagnet03a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectMagnet03p");
		}
		
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectMagnet = (GameObject)attachTo;
		
		findEffect = myEffectMagnet.GetComponent("ParticleSystem");
		myEffectSystemMagnet = (ParticleSystem)findEffect;

		tmp = Resources.Load("Effect/EffectMagnetModel");
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectModelMagnet = (GameObject)attachTo;
		
		findAnim = (Animation)myEffectModelMagnet.GetComponent("Animation");
		findAnim.Stop();

		if (myGame.myUser.myItemLevel[0] <= 1)
		{
			//Animation.
			myEffectAnimShoe = "EffectShoes01a";
		}
		else if (myGame.myUser.myItemLevel[0] <= 2)
		{
			//Animation.
			myEffectAnimShoe = "EffectShoes02a";
		}
		else if (myGame.myUser.myItemLevel[0] <= 3)
		{
			//Animation.
			myEffectAnimShoe = "EffectShoes03a";
		}

		// The shoe effect has a model and clip but no particle system, so pause and resume only
		// touch its Animation.
		tmp = Resources.Load("Effect/EffectShoesModel");
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectModelShoe = (GameObject)attachTo;
		
		findAnim = (Animation)myEffectModelShoe.GetComponent("Animation");
		findAnim.Stop();


		if (myGame.myUser.myItemLevel[4] <= 1)
		{
			//Animation.
			myEffectAnimBomb = "boom02";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb");
		}
		else if (myGame.myUser.myItemLevel[4] <= 2)
		{
			//Animation.
			myEffectAnimBomb = "EffectBomb02a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb02p");
		}
		else if (myGame.myUser.myItemLevel[4] <= 3)
		{
			//Animation.
			myEffectAnimBomb = "EffectBomb03a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb03p");
		}
		
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectBomb = (GameObject)attachTo;
		
		findEffect = myEffectBomb.GetComponent("ParticleSystem");
		myEffectSystemBomb = (ParticleSystem)findEffect;
		
		// Bomb and coin bomb each get their own instance of this model prefab, so each can be
		// placed and played on its own.
		tmp = Resources.Load("Effect/EffectModelBomb");
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectModelBomb = (GameObject)attachTo;
		
		findAnim = (Animation)myEffectModelBomb.GetComponent("Animation");
		findAnim.Stop();
		

		if (myGame.myUser.myItemLevel[3] <= 1)
		{
			//Animation.
			myEffectAnimCoinBomb = "boom02";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb");
		}
		else if (myGame.myUser.myItemLevel[3] <= 2)
		{
			//Animation.
			myEffectAnimCoinBomb = "EffectBomb02a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb02p");
		}
		else if (myGame.myUser.myItemLevel[3] <= 3)
		{
			//Animation.
			myEffectAnimCoinBomb = "EffectBomb03a";
			
			//Particle.
			tmp = Resources.Load("Effect/EffectBomb03p");
		}
		
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectCoinBomb = (GameObject)attachTo;
		
		findEffect = myEffectCoinBomb.GetComponent("ParticleSystem");
		myEffectSystemCoinBomb = (ParticleSystem)findEffect;

		tmp = Resources.Load("Effect/EffectModelBomb");
		attachTo = Instantiate(tmp, new Vector3(0, 0, 0), Quaternion.identity);
		
		myEffectModelCoinBomb = (GameObject)attachTo;
		
		findAnim = (Animation)myEffectModelCoinBomb.GetComponent("Animation");
		findAnim.Stop();

	}

	/// <summary>
	/// Nothing runs while paused or during the countdown. Fall and animation run in every other
	/// state, so the character can still land and finish end clips after play stops; movement, hit
	/// grace, coin magnet and input run only in STATE_PLAY.
	/// </summary>
	public void process()
	{
		if (myGame.myPauseFlag)
		{
			return;
		}

		if (myGame.myGameState == Game.STATE_COUNT_DOWN)
		{
			return;
		}

		processFall();
		processAnimation();

		if (myGame.myGameState != Game.STATE_PLAY)
		{
			return;
		}

		processVelocity();

		// Example: 0.3 s left and a 0.5 s frame gives -0.2, which is floored to 0.
		if (myHitInvincibleTime > 0)
		{
			myHitInvincibleTime -= Time.deltaTime;
			if (myHitInvincibleTime < 0)
			{
				myHitInvincibleTime = 0;
			}
		}

		processCoinMagnet();
		processEffect();
		detect();
	}

	/// <summary>
	/// Acts only once myHP is 0 or below, removing items in a small box around the character:
	/// within 0.2 on X, from 0.2 behind to 1.6 ahead on Z. An item at x +0.1, z +1.0 is removed;
	/// one at z +2.0 is kept.
	/// </summary>
	private void processDead()
	{
		if (myGame.myHP > 0)
		{
			return;
		}
		
		// Walks from the last index down, so if delItem shifts later entries, the entries still to
		// visit keep their indices.
		for (int i = myGame.myItemManager.myItemCount - 1; i >= 0; i--)
		{
			Item tmp = myGame.myItemManager.myItemArray[i];
			if (tmp == null)
			{
				continue;
			}

			if (Mathf.Abs(tmp.myGameObject.transform.position.x - transform.position.x) > 0.2f)
			{
				continue;
			}
			if (tmp.myGameObject.transform.position.z - transform.position.z > 1.6f)
			{
				continue;
			}
			if (tmp.myGameObject.transform.position.z - transform.position.z < -0.2f)
			{
				continue;
			}

			myGame.myItemManager.delItem(i);
		}
	}

	private void processEffect()
	{
	}

	/// <summary>
	/// Counts the queued delay down, and on the frame it crosses zero cross-fades into the queued
	/// clip and queues what follows: slide after push, push after slide, and for any other index
	/// the queue is cleared.
	/// </summary>
	private void processAnimation()
	{
		if (myNextAnimDuration <= 0)
		{
			return;
		}
		
		myNextAnimDuration -= Time.deltaTime;
		if (myNextAnimDuration <= 0)
		{
			myAnim.CrossFade(myNextAnim);
			myCurrAnim = myNextAnim;

			if (myNextAnimIndex == 2)
			{
				playNextAnimation(ANIM_RUN_INDEX, ANIM_SLIDE, GlobalRes.ANIM_SWAP_DURATION);
			}
			else if (myNextAnimIndex == ANIM_RUN_INDEX)
			{
				playNextAnimation(2, ANIM_PUSH, GlobalRes.ANIM_SWAP_DURATION);
			}
			else
			{
				playNextAnimation(0, string.Empty, 0);
			}

			// Index 4 comes only from jump, so the clip queued by the jump (0.5 s later) plays the
			// land sound once.
			if (myCurrAnimIndex == 4)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_LAND);
				myCurrAnimIndex = 0;
			}
		}
	}

	/// <summary>
	/// Overwrites whatever was queued; a duration of 0 empties the queue because processAnimation
	/// skips durations of 0 or less.
	/// </summary>
	public void playNextAnimation(int index, string anim, float duration)
	{
		myNextAnimIndex = index;
		myNextAnim = anim;
		myNextAnimDuration = duration;
	}

	/// <summary>
	/// While the magnet item is active, every coin within ITEM_COIN_MOVE_RANGE is flagged and
	/// pulled in. Otherwise only coins already flagged keep being pulled, so coins caught during
	/// the magnet still arrive after it ends.
	/// </summary>
	private void processCoinMagnet()
	{
		// Unity object truth test, false when the manager is missing or destroyed.
		if (!myGame.myItemManager)
		{
			return;
		}
		
		if (myGame.myItemType != ItemManager.TYPE_COIN_MAGNET)
		{
			for (int i = 0; i < myGame.myItemManager.myItemCount ; i++)
			{
				Item tmp = myGame.myItemManager.myItemArray[i];
				
				//Ignore.
				if (tmp.myType != ItemManager.TYPE_MONEY)
				{
					continue;
				}
				
				if (!tmp.myCoinMagnetFlag)
				{
					continue;
				}
				
				float dis = Vector3.Distance(tmp.myGameObject.transform.position, transform.position);
				if (dis > GlobalRes.ITEM_COIN_MOVE_RANGE)
				{
					continue;
				}
				
				// A coin already at the character's position is skipped because the step below
				// divides by dis.
				if (dis == 0)
				{
					continue;
				}
				
				// The step is capped at the remaining distance so a coin lands on the character
				// instead of overshooting. Example: speed 10 and deltaTime 0.02 give 0.2; a coin
				// 0.15 away moves 0.15.
				float speed = GlobalRes.ITEM_COIN_MOVE_SPEED * Time.deltaTime;
				if (speed > dis)
				{
					speed = dis;
				}
				
				// Offset toward the character scaled by speed/dis; a coin 2 units straight ahead
				// with a 0.2 step moves by (0, 0, -0.2).
				Vector3 moveDis = new Vector3((transform.position.x - tmp.myGameObject.transform.position.x) * speed / dis, (transform.position.y - tmp.myGameObject.transform.position.y) * speed / dis, (transform.position.z - tmp.myGameObject.transform.position.z) * speed / dis);
				tmp.myGameObject.transform.Translate(moveDis, Space.World);
			}			
		}
		else
		{
			for (int i = 0; i < myGame.myItemManager.myItemCount ; i++)
			{
				Item tmp = myGame.myItemManager.myItemArray[i];
				
				//Ignore.
				if (tmp.myType != ItemManager.TYPE_MONEY)
				{
					continue;
				}
				
				float dis = Vector3.Distance(tmp.myGameObject.transform.position, transform.position);
				if (dis > GlobalRes.ITEM_COIN_MOVE_RANGE)
				{
					continue;
				}
				
				if (dis == 0)
				{
					continue;
				}
				
				tmp.myCoinMagnetFlag = true;
				
				float speed = GlobalRes.ITEM_COIN_MOVE_SPEED * Time.deltaTime;
				if (speed > dis)
				{
					speed = dis;
				}
				
				Vector3 moveDis = new Vector3((transform.position.x - tmp.myGameObject.transform.position.x) * speed / dis, (transform.position.y - tmp.myGameObject.transform.position.y) * speed / dis, (transform.position.z - tmp.myGameObject.transform.position.z) * speed / dis);
				tmp.myGameObject.transform.Translate(moveDis, Space.World);
			}			
		}
	}

	/// <summary>
	/// Runs while airborne or moving up: velocity changes before position, so a jump starts rising
	/// on the same frame. Y is clamped at 0 so one large step cannot sink below the floor; on the
	/// ground with no upward speed, vertical speed is zeroed.
	/// </summary>
	private void processFall()
	{
		if (transform.position.y > GlobalRes.GROUND_Y || myVelocityY > 0)
		{
			myVelocityY += GlobalRes.GRAVITY * Time.deltaTime;
			transform.Translate(new Vector3(0, myVelocityY * Time.deltaTime, 0), Space.World);
			if (transform.position.y < 0)
			{
				transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			}
		}
		else
		{
			myVelocityY = 0;
		}
	}
	
	/// <summary>
	/// Forward speed climbs by ACC_X per second toward myMoveSpeed times mySpeedDistModifier and
	/// drops to it at once if above. Example: target 10, speed 9.9 and a 0.5 step give 10.4,
	/// clamped to 10.
	/// </summary>
	private void processVelocity()
	{
		if (myGame.myGameState != Game.STATE_PLAY)
		{
			return;
		}

		if (myVelocityZ < myGame.myMoveSpeed * myGame.mySpeedDistModifier)
		{
			myVelocityZ += GlobalRes.ACC_X * Time.deltaTime;
			if (myVelocityZ > myGame.myMoveSpeed * myGame.mySpeedDistModifier)
			{
				myVelocityZ = myGame.myMoveSpeed * myGame.mySpeedDistModifier;
			}
		}
		else if (myVelocityZ > myGame.myMoveSpeed * myGame.mySpeedDistModifier)
		{
			myVelocityZ = myGame.myMoveSpeed * myGame.mySpeedDistModifier;
		}
		transform.Translate(new Vector3(0, 0, myVelocityZ * Time.deltaTime), Space.World);

		// Both sides move by myVelocityX as it stands; moveLeft and moveRight give it the sign
		// that points at the target.
		if (myTargetX < transform.position.x)
		{
			transform.Translate(new Vector3(myVelocityX * Time.deltaTime, 0, 0), Space.World);
			if (transform.position.x < myTargetX)
			{
				transform.position = new Vector3(myTargetX, transform.position.y, transform.position.z);
			}
		}
		else if (myTargetX > transform.position.x)
		{
			transform.Translate(new Vector3(myVelocityX * Time.deltaTime, 0, 0), Space.World);
			if (transform.position.x > myTargetX)
			{
				transform.position = new Vector3(myTargetX, transform.position.y, transform.position.z);
			}
		}

		// While still short of the target, lateral speed loses MOVE_DECELERATION_HORIZONTAL per
		// second in size but keeps its sign and never falls below MOVE_SPEED_HORIZONTAL_MIN in
		// size.
		if (myTargetX != transform.position.x)
		{
			if (myVelocityX > 0)
			{
				myVelocityX -= GlobalRes.MOVE_DECELERATION_HORIZONTAL * Time.deltaTime;
				if (myVelocityX < GlobalRes.MOVE_SPEED_HORIZONTAL_MIN)
				{
					myVelocityX = GlobalRes.MOVE_SPEED_HORIZONTAL_MIN;
				}
			}
			else
			{
				myVelocityX += GlobalRes.MOVE_DECELERATION_HORIZONTAL * Time.deltaTime;
				if (myVelocityX > -GlobalRes.MOVE_SPEED_HORIZONTAL_MIN)
				{
					myVelocityX = -GlobalRes.MOVE_SPEED_HORIZONTAL_MIN;
				}
			}
		}
	}

	private void detect()
	{
		if (myGame.myGameState != Game.STATE_PLAY)
		{
			return;
		}
		
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
		}
	}

	/// <summary>
	/// Freezes the character clip by setting its speed to 0 and pauses the effects. Invincible,
	/// magnet and shoe are touched only while parented to the character, that is while active; both
	/// bomb effects are paused every time.
	/// </summary>
	public void pause()
	{
		// Skips indexing myAnim when there is no Animation or no current clip name.
		if (myAnim && myCurrAnim != string.Empty)
		{
			myAnim[myCurrAnim].speed = 0;
		}
		
		Animation findAnim;
		if (myEffectInvincible.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelInvincible.GetComponent("Animation");
			findAnim[myEffectAnimInvincible].speed = 0;
			myEffectSystemInvincible.Pause();
		}

		if (myEffectMagnet.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelMagnet.GetComponent("Animation");
			findAnim[myEffectAnimMagnet].speed = 0;
			myEffectSystemMagnet.Pause();
		}

		if (myEffectModelShoe.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelShoe.GetComponent("Animation");
			findAnim[myEffectAnimShoe].speed = 0;
		}

		findAnim = (Animation)myEffectModelBomb.GetComponent("Animation");
		findAnim[myEffectAnimBomb].speed = 0;
		myEffectSystemBomb.Pause();

		findAnim = (Animation)myEffectModelCoinBomb.GetComponent("Animation");
		findAnim[myEffectAnimCoinBomb].speed = 0;
		myEffectSystemCoinBomb.Pause();
	}

	/// <summary>
	/// Mirror of pause: speeds go back to 1, and Play restarts the particle systems that pause
	/// stopped.
	/// </summary>
	public void resume()
	{
		if (myAnim && myCurrAnim != string.Empty)
		{
			myAnim[myCurrAnim].speed = 1;
		}
		
		Animation findAnim;
		if (myEffectInvincible.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelInvincible.GetComponent("Animation");
			findAnim[myEffectAnimInvincible].speed = 1;
			myEffectSystemInvincible.Play();
		}
		
		if (myEffectMagnet.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelMagnet.GetComponent("Animation");
			findAnim[myEffectAnimMagnet].speed = 1;
			myEffectSystemMagnet.Play();
		}

		if (myEffectModelShoe.transform.parent == transform)
		{
			findAnim = (Animation)myEffectModelShoe.GetComponent("Animation");
			findAnim[myEffectAnimShoe].speed = 1;
		}
		
		findAnim = (Animation)myEffectModelBomb.GetComponent("Animation");
		findAnim[myEffectAnimBomb].speed = 1;
		myEffectSystemBomb.Play();

		findAnim = (Animation)myEffectModelCoinBomb.GetComponent("Animation");
		findAnim[myEffectAnimCoinBomb].speed = 1;
		myEffectSystemCoinBomb.Play();
	}
	
	/// <summary>
	/// Allowed only from the ground during play. Plays the jump clip now and queues rush (with the
	/// speed item) or slide 0.5 s later; slide leads back into the push/slide loop, while index 5
	/// clears the queue after rush.
	/// </summary>
	public void jump()
	{
		if (transform.position.y > GlobalRes.GROUND_Y)
		{
			return;
		}

		if (myGame.myGameState != Game.STATE_PLAY)
		{
			return;
		}

		myVelocityY = GlobalRes.JUMP_SPEED;
		
		if (myGame.myItemType == ItemManager.TYPE_SPEED)
		{
			playNextAnimation(5, ANIM_RUSH, 0.5f); //play rush.
		}
		else
		{
			playNextAnimation(ANIM_RUN_INDEX, ANIM_SLIDE, 0.5f); //play slide.
		}

		myAnim.Stop();
		playAnim(ANIM_JUMP);
		// Tells processAnimation to play the land sound when the queued clip starts.
		myCurrAnimIndex = 4;

		myGame.mySoundManager.playSound(SoundManager.TYPE_JUMP);
	}

	/// <summary>
	/// Lanes lie at -MOVE_STEP, 0 and MOVE_STEP. Right of centre or at centre targets MOVE_STEP,
	/// left of centre targets 0, and at MOVE_STEP or beyond nothing happens. The target comes from
	/// the current X, so a second press while sliding from -1 at x -0.5 still targets 0.
	/// </summary>
	public void moveRight()
	{
		if (transform.position.x < GlobalRes.MOVE_STEP)
		{
			myVelocityX = GlobalRes.MOVE_SPEED_HORIZONTAL;
			
			if (transform.position.x < 0)
			{
				myTargetX = 0;
			}
			else
			{
				myTargetX = GlobalRes.MOVE_STEP;
			}

			myGame.mySoundManager.playSound(SoundManager.TYPE_MOVE);
		}
	}
	
	/// <summary>
	/// Mirror of moveRight: right of centre targets 0, centre or left targets -MOVE_STEP, and at
	/// -MOVE_STEP or beyond nothing happens.
	/// </summary>
	public void moveLeft()
	{
		if (transform.position.x > -GlobalRes.MOVE_STEP)
		{
			myVelocityX = -GlobalRes.MOVE_SPEED_HORIZONTAL;

			if (transform.position.x > 0)
			{
				myTargetX = 0;
			}
			else
			{
				myTargetX = -GlobalRes.MOVE_STEP;
			}

			myGame.mySoundManager.playSound(SoundManager.TYPE_MOVE);
		}
	}
	
	/// <summary>
	/// Parents the model and particle object to the character so they follow it, restarts the
	/// level's clip from a stopped state, and clears old particles before playing.
	/// </summary>
	public void addInvincibleEffect(int duration)
	{
		myEffectModelInvincible.transform.parent = transform;
		myEffectModelInvincible.transform.localPosition = new Vector3(0, 0, 0);
		myEffectModelInvincible.transform.localEulerAngles = new Vector3(0, 0, 0);

		Animation findAnim = (Animation)myEffectModelInvincible.GetComponent("Animation");
		findAnim.Stop();
		findAnim.Play (myEffectAnimInvincible);

		myEffectInvincible.transform.parent = transform;
		myEffectInvincible.transform.localPosition = new Vector3(-0.6f, 0.4f, 0);
		myEffectInvincible.transform.localEulerAngles = new Vector3(0, 90, 0);

		myEffectSystemInvincible.Clear();
		myEffectSystemInvincible.Play();
	}
	
	/// <summary>
	/// The parent check makes a second call return early; moving the objects to the origin and
	/// unparenting them is what pause and resume read as inactive.
	/// </summary>
	public void removeInvincibleEffect()
	{
		if (myEffectInvincible.transform.parent != transform)
		{
			return;
		}

		myEffectInvincible.transform.parent = null;
		myEffectInvincible.transform.position = new Vector3(0, 0, 0);

		myEffectModelInvincible.transform.parent = null;
		myEffectModelInvincible.transform.position = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// Same pattern as the invincible effect; here the model and particles both sit at (-0.3, 0.4,
	/// 0) relative to the character.
	/// </summary>
	public void addMagnetEffect(int duration)
	{
		myEffectModelMagnet.transform.parent = transform;
		myEffectModelMagnet.transform.localPosition = new Vector3(-0.3f, 0.4f, 0);
		myEffectModelMagnet.transform.localEulerAngles = new Vector3(0, 0, 0);

		Animation findAnim = (Animation)myEffectModelMagnet.GetComponent("Animation");
		findAnim.Stop();
		findAnim.Play (myEffectAnimMagnet);

		myEffectMagnet.transform.parent = transform;
		myEffectMagnet.transform.localPosition = new Vector3(-0.3f, 0.4f, 0);
		myEffectMagnet.transform.localEulerAngles = new Vector3(0, 90, 0);
		
		myEffectSystemMagnet.Clear();
		myEffectSystemMagnet.Play();
	}
	
	public void removeMagnetEffect()
	{
		if (myEffectMagnet.transform.parent != transform)
		{
			return;
		}
		
		myEffectMagnet.transform.parent = null;
		myEffectMagnet.transform.position = new Vector3(0, 0, 0);

		myEffectModelMagnet.transform.parent = null;
		myEffectModelMagnet.transform.position = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Only a model and clip; no particle system is involved.
	/// </summary>
	public void addShoeEffect(int duration)
	{
		myEffectModelShoe.transform.parent = transform;
		myEffectModelShoe.transform.localPosition = new Vector3(0, 0, 0);
		myEffectModelShoe.transform.localEulerAngles = new Vector3(0, 0, 0);
		
		Animation findAnim = (Animation)myEffectModelShoe.GetComponent("Animation");
		findAnim.Stop();
		findAnim.Play (myEffectAnimShoe);
	}
	
	public void removeShoeEffect()
	{
		if (myEffectModelShoe.transform.parent != transform)
		{
			return;
		}
		
		myEffectModelShoe.transform.parent = null;
		myEffectModelShoe.transform.position = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// The bomb effect is not parented: it is placed once, 1.2 units ahead of the character, and
	/// stays at that world spot while the character runs on.
	/// </summary>
	public void addBombEffect(int type)
	{
		myEffectBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1.2f);

		myEffectModelBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1.2f);
		Animation findAnim = (Animation)myEffectModelBomb.GetComponent("Animation");
		findAnim.Stop();
		findAnim.Play (myEffectAnimBomb);

		myEffectSystemBomb.Clear();
		myEffectSystemBomb.Play();
	}

	public void addCoinBombEffect(int type)
	{
		myEffectCoinBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1.2f);
		
		myEffectModelCoinBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1.2f);
		Animation findAnim = (Animation)myEffectModelCoinBomb.GetComponent("Animation");
		findAnim.Stop();
		findAnim.Play (myEffectAnimCoinBomb);
		
		myEffectSystemCoinBomb.Clear();
		myEffectSystemCoinBomb.Play();
	}

	/// <summary>
	/// Unity trigger callback. The collider is looked up in both managers, and an item match takes
	/// priority over an obstacle match.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		int itemIndex = myGame.myItemManager.findItemByCollider(c);
		int obsIndex = myGame.myObstacleManager.findItemByCollider(c);

		if (itemIndex != -1)
		{
			// Saved before useItem so that leaving the speed item can be detected and the push
			// clip restored.
			int lastItemType = myGame.myItemType;
			myGame.useItem(myGame.myItemManager.myItemArray[itemIndex]);
			myGame.myItemManager.delItem(itemIndex);

			if (myGame.myItemType == ItemManager.TYPE_SPEED)
			{
				// Mid-jump, only the queued clip becomes rush, so it starts when the jump's delay
				// ends; index 5 stops the push/slide loop from following it.
				if (myCurrAnim == ANIM_JUMP)
				{
					myNextAnim = ANIM_RUSH;
					myNextAnimIndex = 5;
				}
				else
				{
					playNextAnimation(0, string.Empty, 0);
					playAnim(ANIM_RUSH);
				}
			}
			else if (lastItemType == ItemManager.TYPE_SPEED)
			{
				playAnim(ANIM_PUSH);
			}
		}
		else if (obsIndex != -1)
		{
			// While invincible or in post-hit grace, an obstacle only halves forward speed, and
			// processVelocity then accelerates back up.
			if (myGame.myItemType == ItemManager.TYPE_INVINCIBLE || myHitInvincibleTime > 0)
			{
				myVelocityZ /= 2.0f;
			}
			else
			{
				// Full hit: forward motion stops and grace starts. A false getHit result plays the
				// hit clip, queues push 0.5 s later and resets items; a true one plays the fall
				// sequence and runs processDead.
				myVelocityZ = 0;
				myHitInvincibleTime = GlobalRes.HIT_INVINCIBLE_TIME;
				if (!myGame.getHit())
				{
					playNextAnimation(2, ANIM_PUSH, 0.5f);
					playAnim(ANIM_HIT);
					myGame.resetItem();

					myGame.mySoundManager.playSound(SoundManager.TYPE_HIT);
				}
				else
				{
					playNextAnimation(7, ANIM_FALL02, 1.0f);
					playAnim(ANIM_FALL01);

					myGame.mySoundManager.playSound(SoundManager.TYPE_FALL);
					myGame.mySoundManager.playSound(SoundManager.TYPE_TIMEOUT);
					processDead();
				}
			}
			
			// The obstacle reacts on every hit, including while invincible or in grace.
			Item tmp = myGame.myObstacleManager.myItemArray[obsIndex];
			if (tmp.myType == ObstacleManager.TYPE_OBSTACLE_BIN
			|| tmp.myType == ObstacleManager.TYPE_OBSTACLE_BOX
			|| tmp.myType == ObstacleManager.TYPE_OBSTACLE_DRAWER
			|| tmp.myType == ObstacleManager.TYPE_OBSTACLE_CHAIR)
			{
				// Turning off isKinematic hands the obstacle to physics; the impulse is applied
				// 0.1 to the side of its centre on X, which also gives it spin, and its forward
				// part switches to HIT_INVINCIBLE_FORCE while invincible.
				float fV = GlobalRes.HIT_FORCE;
				if (myGame.myItemType == ItemManager.TYPE_INVINCIBLE)
				{
					fV = GlobalRes.HIT_INVINCIBLE_FORCE;
				}
				Vector3 diff = new Vector3(0.1f, 0, 0);
				tmp.myGameObject.rigidbody.isKinematic = false;
				tmp.myGameObject.rigidbody.AddForceAtPosition(new Vector3(0, GlobalRes.HIT_FORCE, fV), tmp.myGameObject.transform.position + diff, ForceMode.Impulse);

				tmp.startFade();
			}
			else if (tmp.myType == ObstacleManager.TYPE_OBSTACLE_LADY
			|| tmp.myType == ObstacleManager.TYPE_OBSTACLE_GUY)
			{
				//Fall damage.
				tmp.getAnim();

				// Fall direction by yaw: eulerAngles.y in (0, 180) plays fall-front, while 0 and
				// from 180 up play fall-back. Example: yaw 90 falls front, 270 falls back.
				if (tmp.myGameObject.transform.eulerAngles.y > 0)
				{
					if (tmp.myGameObject.transform.eulerAngles.y < 180)
					{
						tmp.myAnim.Play(ObstacleManager.ANIM_FALL_FRONT);
					}
					else
					{
						tmp.myAnim.Play(ObstacleManager.ANIM_FALL_BACK);
					}
				}
				else
				{
					tmp.myAnim.Play(ObstacleManager.ANIM_FALL_BACK);
				}
				tmp.startFade();
				
				if (tmp.myType == ObstacleManager.TYPE_OBSTACLE_LADY)
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_HIT_FEMALE);
				}
				if (tmp.myType == ObstacleManager.TYPE_OBSTACLE_GUY)
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_HIT_MALE);
				}
			}
		}
	}

	/// <summary>
	/// The first timeout clip plays now and the second 1 s later; index 9 matches no loop branch,
	/// so the queue then empties.
	/// </summary>
	public void playTimeOut()
	{
		playNextAnimation(9, ANIM_TIMEOUT02, 1.0f);
		playAnim(ANIM_TIMEOUT01);

		myGame.mySoundManager.playSound(SoundManager.TYPE_TIMEOUT);
	}

	/// <summary>
	/// Same pattern as playTimeOut with the win clips; index 11 also ends the queue after the
	/// second clip.
	/// </summary>
	public void playWin()
	{
		playNextAnimation(11, ANIM_WIN02, 1.0f);
		playAnim(ANIM_WIN01);

		myGame.mySoundManager.playSound(SoundManager.TYPE_WIN);
	}

	/// <summary>
	/// Starts a clip at once and records it in myCurrAnim, which pause and resume use to find the
	/// clip's state.
	/// </summary>
	void playAnim(string anim)
	{
		myAnim.Play(anim);
		myCurrAnim = anim;
	}

	void OnCollisionEnter(Collision collision)
	{
	}
}
