/*
 * Start stores the Game component of the scene object named Game in myGame, which stays unset if
 * no such object exists; startLoad loads a level asynchronously as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class MyGameObject : MonoBehaviour {

	public Game myGame;
	
	public virtual void Start () {
		GameObject game = GameObject.Find("Game");
		if(game){
			myGame = (Game) game.GetComponent("Game");
		}
	}
	
	public IEnumerator startLoad(int level) {
		AsyncOperation async = Application.LoadLevelAsync(level);
		yield return async;
		Debug.Log("finish load level");
	}
}
