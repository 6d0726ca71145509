/*
 * Shows the five-stage tutorial over a full-screen background while myMenuState is the tutorial
 * menu. For Japanese it uses the Japanese image of each stage. Stages 1 to 4 offer next and skip,
 * and stage 5 offers a start button. myMainGameFlag decides how it closes: when opened from the
 * pause menu, skip goes back to that menu and start resumes the game; otherwise both end the
 * tutorial through endTutorial. myResumeCount is set to 2 on next and on each non-pause close,
 * which stops the main game's tap steering from reacting to the same tap.
 */
using UnityEngine;

public class UITutorialMenu : MyGameObject
{
	public bool myMainGameFlag;
	public int myStage = 1;

	private void Awake()
	{
		useGUILayout = false;
	}

	public override void Start()
	{
		base.Start();

		enabled = false;
	}

	private void OnGUI()
	{
		if( myGame.myMenuState != Game.MENU_STATE_TUTORIAL_MENU )
			return;

		GUI.depth = GlobalRes.UI_TUTORIAL_MENU_Z;

		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), myGame.imageCircleBG );
		if( myStage == 1 )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(36,140,568,528)), LocalizationManager.getLang().CompareTo("ja")==0?myGame.imageTutorial01a_jp:myGame.imageTutorial01a );
		}
		else if( myStage == 2 )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(36,200,568,238)), LocalizationManager.getLang().CompareTo("ja")==0?myGame.imageTutorial02a_jp:myGame.imageTutorial02a );
		}
		else if( myStage == 3 )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(36,228,568,550)), LocalizationManager.getLang().CompareTo("ja")==0?myGame.imageTutorial03a_jp:myGame.imageTutorial03a );
			// Stage 3 alone adds a second image in the lower right.
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(458,778,162,162)), myGame.imageTutorial03b );
		}
		else if( myStage == 4 )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(36,160,568,458)), LocalizationManager.getLang().CompareTo("ja")==0?myGame.imageTutorial04a_jp:myGame.imageTutorial04a );
		}
		else if( myStage == 5 )
		{
			GUI.DrawTexture( GlobalRes.scaleByPhone(new Rect(20,170,600,264)), LocalizationManager.getLang().CompareTo("ja")==0?myGame.imageTutorial05a_jp:myGame.imageTutorial05a );
		}

		// Stages 1 to 4 offer next and skip; stage 5 replaces them with a single start button.
		if( myStage < 5 )
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(170,810,138,130)),string.Empty,myGame.btnTutorialNextStyle) )
			{
				myStage++;
				myGame.myResumeCount = 2;
				myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
			}
			else if( GUI.Button(GlobalRes.scaleByPhone(new Rect(30,810,138,130)),string.Empty,myGame.btnTutorialSkipStyle) )
			{
				if( myMainGameFlag )
				{
					myGame.setMenuState( Game.MENU_STATE_PAUSE_MENU );
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				}
				else
				{
					myGame.endTutorial();
					myGame.myResumeCount = 2;
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				}
			}
		}
		else
		{
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(170,470,340,92)),string.Empty,myGame.btnTutorialStartStyle) )
			{
				if( myMainGameFlag )
				{
					myGame.resume();
					myGame.setMenuState( Game.MENU_STATE_NONE );
					myGame.mySoundManager.resumeMusic();
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				}
				else
				{
					myGame.endTutorial();
					myGame.myResumeCount = 2;
					myGame.mySoundManager.playSound( SoundManager.TYPE_BUTTON );
				}
			}
		}
	}
}
