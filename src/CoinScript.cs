/*
 * A coin: when the player runs into it, it counts for this run, raises the HUD's chime pitch, has
 * the game controller chime and is removed.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	
	private GameObject gameCont;
	private HUDScript hud;
	
	public void setGameObjects(GameObject player, GameObject gameController) {
		gameCont = gameController;
	}
	
	public void setHud(HUDScript hudCam) {
		hud = hudCam;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player") {
			ScoreManager.coins++;
			hud.coinPitch += 0.05f;
			gameCont.GetComponent<GameContPlaySound>().playSound("coin");
			Destroy(gameObject);
		}
	}
}
