/*
 * Holds one pooled item or obstacle: its scene object, type, parameters and per-frame fade state.
 * startFade must run first to find the renderer and set the start and end colours. process then,
 * each frame, waits 0.8 s, swaps in the game's transparent shader, and lerps alpha from 1 to 0
 * over OBSTACLE_FADE_DURATION, setting myFadeEndFlag when finished.
 */
using UnityEngine;

public class Item {
	
	// cache
	public GameObject myGameObject = null;
	public int myCachedIndex;
	
	// object info
	
	public int myType = 0;// for item 1:health,2:speed,3:miss,4,coin1, 5,coin 2, 6:coin 3,7: bomb, 8:indestructible, 9:coin magnet, 10: teleport,11: magic box
							// 101:wall1,102:wall 2, 103:wall3
							// 104:not hitting wall, 105: man, 106: girl,107: baloon
	public int mySubType = 0;// for use
	
	public int myPara1 = 0;// health + count,miss count,time +, giant count
	public int myPara2 = 0;
	public bool myCollided = false;
	public float myWidth ;
	
	public Color myColorStart;
	public Color myColorEnd;
	public bool myFadeFlag;
	public bool myFadeEndFlag;
	public float myFadeDuration;
	public Animation myAnim = null;
	public Renderer myRenderer = null;
	public bool myCoinMagnetFlag;
	
	public ParticleSystem myEffectParticle = null;
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Caches the Animation component once; later calls keep the first one found.
	/// </summary>
	public void getAnim()
	{
		if(myGameObject != null && myAnim == null)
		{
			myAnim = (Animation)myGameObject.GetComponent("Animation");
		}
	}
	
	public void process(Game g)
	{
		if(myFadeFlag)
		{
			float old_time;
			old_time = myFadeDuration;
			if(myFadeDuration > 0f)
			{
				// The lerp weight is elapsed time over duration, so at 0.5 s of a 1 s fade, alpha
				// is 0.5.
				myRenderer.material.color = Color.Lerp(myColorStart, myColorEnd, myFadeDuration/GlobalRes.OBSTACLE_FADE_DURATION);
				
			}
			myFadeDuration += Time.deltaTime;
			if(myFadeDuration >= GlobalRes.OBSTACLE_FADE_DURATION)
			{
				myFadeFlag = false;
				myFadeEndFlag = true;
			}
			
			//transparent
			if(old_time < 0f && myFadeDuration >= 0f)
							{
								myRenderer.material.shader = g.myTransparent;
							}
		}
	}
	
	public void startFade()
	{
		myRenderer =findRender();
		
		myFadeFlag = true;
		// Starting below zero gives a 0.8 s delay before alpha begins to fall.
		myFadeDuration = -0.8f;
		myColorStart = new Color(myRenderer.material.color.r, myRenderer.material.color.g, myRenderer.material.color.b, 1f);
		myColorEnd = new Color(myRenderer.material.color.r, myRenderer.material.color.g, myRenderer.material.color.b, 0f);
	}
	
	/// <summary>
	/// Uses the object's own renderer if it has one, otherwise a named child's renderer for the
	/// lady and guy obstacle types; returns null when none is found.
	/// </summary>
	public Renderer findRender()
	{
		if(myGameObject.renderer != null)
		{
			return myGameObject.renderer;
		}
		if(myType == ObstacleManager.TYPE_OBSTACLE_LADY)
		{
			foreach (Transform child in myGameObject.transform) 
			{
				if(child.gameObject.name == "character_02")
				{
					if(child.gameObject.renderer != null)
					{
						return child.gameObject.renderer;
					}
				}
			}
		}
		else if(myType == ObstacleManager.TYPE_OBSTACLE_GUY)
		{
			foreach (Transform child in myGameObject.transform) 
			{
				if(child.gameObject.name == "man01")
				{
					if(child.gameObject.renderer != null)
					{
						return child.gameObject.renderer;
					}
				}
			}
		}
		return null;
		
	}
	
	
	/// <summary>
	/// Takes the particle system of the first child that has one of the three power-up effect names
	/// and stops it; later children are not checked.
	/// </summary>
	public void initParticleSystem()
	{
		foreach (Transform child in myGameObject.transform) 
		{
			
			if(child.gameObject.name == "EffectPowerup01p")
			{
				myEffectParticle = (ParticleSystem) child.gameObject.GetComponent("ParticleSystem");
				myEffectParticle.Stop();
				break;
			}
			if(child.gameObject.name == "EffectPowerup02p")
			{
				myEffectParticle = (ParticleSystem) child.gameObject.GetComponent("ParticleSystem");
				
				myEffectParticle.Stop();
				break;
			}
			if(child.gameObject.name == "EffectPowerup03p")
			{
				myEffectParticle = (ParticleSystem) child.gameObject.GetComponent("ParticleSystem");
				myEffectParticle.Stop();
				break;
			}
			
		}
	}
}
