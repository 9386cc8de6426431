using UnityEngine;

public class TouchToThrow : MonoBehaviour {
	
	public Sprite normalSprite; // normal version of sprite
	public Sprite activeSprite; // active ver of sprite when tapped	
	public Camera hudCam; // hud camera for converting to hud space
	
	private PlayerUserControl playerUserCont;
	public GameController gameCont; // game controller
	
	private bool gameBegan = false; // one runthrough switch
	private bool updateSprite = false;
	
	
	void Awake() {
		renderer.enabled = false;
		gameCont.StartTheGame += BeginGame;
	}
	
	// Called only once. Sets resources for game
	public void BeginGame(GameObject player) {
		playerUserCont = player.GetComponent<PlayerUserControl>();
		renderer.enabled = true;
		// stop listening for game start, listen for player death
		gameCont.StartTheGame -= BeginGame;
		gameBegan = true;
		gameCont.PlayerDied += playerDead;
	}
	
	// Player actually died. Remove self by setting inactive
	private void playerDead() {
		gameObject.SetActive(false);
		gameCont.PlayerDied -= playerDead;
		gameCont.PlayerContinued += playerContinue;
	}
	
	// Player continued game. Set self to active and renderer as enabled. Set listener back
	private void playerContinue() {
		gameObject.SetActive(true);
		renderer.enabled = true;
		gameCont.PlayerContinued -= playerContinue;
		gameCont.PlayerDied += playerDead;
	}
		

	void Update () {
	
		if(gameBegan && gameCont.levelSpeed > 0f) { // only check once game has begun and speed not 0
			int i = 0;
			// Track fingers if greater than 0
			foreach (Touch touch in Input.touches) {
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
					i++;
					
					// convert touch pos to hud space
					Vector3 temp = hudCam.ScreenToWorldPoint(touch.position);
					Vector2 wp = new Vector2(temp.x,temp.y);
					
					// if touching the throw button
					if (collider2D == Physics2D.OverlapPoint(wp)) {
						playerUserCont.throwDone = true;
						GetComponent<SpriteRenderer>().sprite = activeSprite;
						updateSprite = true;
					} // end if touching throw button
					else if(updateSprite) {
						GetComponent<SpriteRenderer>().sprite = normalSprite;
						updateSprite = false;
					}
				} // end if phase checker
				else if(updateSprite) {
						GetComponent<SpriteRenderer>().sprite = normalSprite;
						updateSprite = false;
				}
			} // end foreach 
		}// end if
	} // end update
}
