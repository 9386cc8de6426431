/*
 * Kills the player when the player's circle collider enters this hazard's trigger, then shows the
 * game-over screen 2 seconds later. SetGameObjects must run before any trigger.
 */
using UnityEngine;

public class HazardScript : MonoBehaviour {
	
	public GameController gameCont;
	public GameOver gameOverScript;
	private PlayerController playerCont;
	
	public void SetGameObjects(GameObject playerGO, GameController gameCon, GameOver gameOver) {
		playerCont = playerGO.GetComponent<PlayerController>();
		gameCont = gameCon;
		gameOverScript = gameOver;
	}
	
	//Player is dead. See you in Invoke
	void GameOver() {
		gameOverScript.ShowSelf();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// GetType is an exact type match, so the player's other colliders are ignored, and so is
		// any subclass of CircleCollider2D.
		if(other.tag == "Player" && other.GetType() == typeof(CircleCollider2D) && !playerCont.isInvincible && !playerCont.isDead) {
			gameCont.StopSpeed();
			playerCont.PlayerDead();
			Invoke("GameOver",2);
		} 
	}
}
