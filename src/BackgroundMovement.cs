/*
 * Moves scenery along x by the level speed times speedFactor every frame, so farther layers can
 * lag behind (0 keeps it still).
 */
using UnityEngine;

public class BackgroundMovement : MonoBehaviour {
	
	public float speedFactor;
	private GameController gameCont;
	
	public void setGameController(GameController gameController) {
		gameCont = gameController;
	}
	
	void Update() {
		Vector3 pos = transform.position;
		pos.x += gameCont.getSpeed() * speedFactor;
		transform.position = pos;
	}
}
