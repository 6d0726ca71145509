/*
 * Keeps the camera at x 0, a fixed height above and distance behind the main character, aimed at a
 * point ahead of it. After game over or level clear, timeout and win animations make it drift back
 * and down, while fall animations make it rise and move toward the character. In both cases the
 * offsets grow one unit per second up to set limits. While the freeze flag is set the camera is
 * left where it is.
 */
using UnityEngine;

public class MainCamera : MyGameObject
{
	/// <summary>
	/// Extra offsets built up during end-of-level animations; each frame they grow by
	/// Time.deltaTime and are capped by GlobalRes limits.
	/// </summary>
	public float myExtraBehind = 0;
	public float myExtraUp = 0;
	
	public MainCamera()
	{
	}
	
	public override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	private void Update()
	{
		if (myGame.myCameraFreezeFlag)
		{
			return;
		}
		
		if ((myGame.myGameState == Game.STATE_GAMEOVER) || (myGame.myGameState == Game.STATE_LEVEL_CLEAR))
		{
			if (myGame.myMainChar.myCurrAnim == MainChar.ANIM_TIMEOUT01
				|| myGame.myMainChar.myCurrAnim == MainChar.ANIM_TIMEOUT02
				|| myGame.myMainChar.myCurrAnim == MainChar.ANIM_WIN01
				|| myGame.myMainChar.myCurrAnim == MainChar.ANIM_WIN02)
			{
				transform.position = new Vector3(0, GlobalRes.CAMERA_UP - myExtraUp, myGame.myMainChar.transform.position.z - GlobalRes.CAMERA_BEHIND - myExtraBehind);
				// The look-at point moves back with the camera, so the viewing angle stays steady
				// as it pulls away.
				transform.LookAt(new Vector3(0, GlobalRes.CAMERA_LOOK_AT_BELOW, myGame.myMainChar.transform.position.z + GlobalRes.CAMERA_LOOK_AT_BEFORE - myExtraBehind));
				
				myExtraBehind += Time.deltaTime;
				myExtraUp += Time.deltaTime;
				
				if (myExtraBehind > GlobalRes.CAMERA_EXTRA_BEHIND)
				{
					myExtraBehind = GlobalRes.CAMERA_EXTRA_BEHIND;
				}
				
				if (myExtraUp > GlobalRes.CAMERA_EXTRA_UP)
				{
					myExtraUp = GlobalRes.CAMERA_EXTRA_UP;
				}
			}
			else if (myGame.myMainChar.myCurrAnim == MainChar.ANIM_FALL01
				|| myGame.myMainChar.myCurrAnim == MainChar.ANIM_FALL02)
			{
				transform.position = new Vector3(0, GlobalRes.CAMERA_UP + myExtraUp, myGame.myMainChar.transform.position.z - GlobalRes.CAMERA_BEHIND + myExtraBehind);
				transform.LookAt(new Vector3(0, GlobalRes.CAMERA_LOOK_AT_BELOW, myGame.myMainChar.transform.position.z + GlobalRes.CAMERA_LOOK_AT_BEFORE + myExtraBehind));
				
				
				myExtraBehind += Time.deltaTime;
				myExtraUp += Time.deltaTime;
				
				// Fall animations use their own _GAMEOVER caps instead of the win and timeout
				// ones.
				if (myExtraBehind > GlobalRes.CAMERA_EXTRA_BEHIND_GAMEOVER)
				{
					myExtraBehind = GlobalRes.CAMERA_EXTRA_BEHIND_GAMEOVER;
				}
				
				if (myExtraUp > GlobalRes.CAMERA_EXTRA_UP_GAMEOVER)
				{
					myExtraUp = GlobalRes.CAMERA_EXTRA_UP_GAMEOVER;
				}
			}
			else
			{
				// Other animations after game over keep the normal follow position and ignore the
				// extras.
				transform.position = new Vector3(0, GlobalRes.CAMERA_UP, myGame.myMainChar.transform.position.z - GlobalRes.CAMERA_BEHIND);
				transform.LookAt(new Vector3(0, GlobalRes.CAMERA_LOOK_AT_BELOW, myGame.myMainChar.transform.position.z + GlobalRes.CAMERA_LOOK_AT_BEFORE));				
			}
		}
		else
		{
			transform.position = new Vector3(0, GlobalRes.CAMERA_UP, myGame.myMainChar.transform.position.z - GlobalRes.CAMERA_BEHIND);
			transform.LookAt(new Vector3(0, GlobalRes.CAMERA_LOOK_AT_BELOW, myGame.myMainChar.transform.position.z + GlobalRes.CAMERA_LOOK_AT_BEFORE));
		}
	}
}
