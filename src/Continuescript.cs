/*
 * Shows the game-over continue button and, when it is tapped, spends stored coins to revive the
 * player. showSelf arms touch input after three seconds, unless a continue was already used this
 * session; in that case the sprite is greyed and input stays off. A tap decrypts the saved coin
 * total. If the total covers the cost, the tap hides the game-over screen, resumes the controller
 * and HUD, and writes back the reduced encrypted total.
 */
using UnityEngine;

public class Continuescript : MonoBehaviour {
	public GameController gameCont;
	private bool shouldReact = false;
	private bool tapped = false;
	
	public Camera hudCam;
	public HUDScript hud;
	
	public GameOver gameOver;
	
	void Awake(){
		HideSelf();
	}
	
	public void HideSelf(){
		gameObject.SetActive (false);
		renderer.enabled= false;
	}
	
	public void showSelf(){
		gameObject.SetActive (true);
		renderer.enabled =true;
		if(!GameSettings.usedContinue)
		{
		   // shouldReact stays false until this fires, so the button ignores touches for three
		   // seconds.
		   Invoke("allowInteraction",3f);
		}else{
			SpriteRenderer myRend = GetComponent<SpriteRenderer>();
			myRend.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}
			
	void allowInteraction(){
		shouldReact = true;
	}
	
	void Update () {
		if(!gameCont.titleScreen && gameCont.playerDead){ //only run this in the game over screen
			if(shouldReact){ //only react to touches after delay
				int i = 0;
				foreach (Touch touch in Input.touches) {
					if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
					i += 1;
						//MUST USE hudCam!
					Vector3 cursorPos = hudCam.ScreenToWorldPoint(touch.position);
					Vector2 cp = new Vector2(cursorPos.x, cursorPos.y);
					// tapped blocks repeat calls while a finger stays down, and ContinueGame
					// clears it again whichever branch it takes.
					if(collider2D == Physics2D.OverlapPoint(cp) && !tapped ) {
							tapped = true;
						//continue pressed
						ContinueGame();
						}
					}
				}//end foreach
			}
		}
	}
	
	void ResetNotEnoughCoins(){
		hud.notEnoughCoinsContinue = false;
	}
	
	void ContinueGame(){
		//check for coins, continue cost 2500
		string savedCoins = PlayerPrefs.GetString ("coins");
		string decryptedCoins = DataSecurity.Decrypt(savedCoins, "314159");
		// A missing or unreadable entry counts as zero coins, so int.Parse never receives an empty
		// string.
		if(decryptedCoins == null || decryptedCoins == string.Empty){decryptedCoins = "0";}
		int loadedCoins = int.Parse(decryptedCoins);
		int contCost = 2500;
		int updatedCoins = loadedCoins - contCost;
		// Example: with 1800 saved coins the result is -700, so nothing is spent and the HUD shows
		// its not-enough-coins notice for one second.
		if(updatedCoins<0){
			Debug.Log ("Not enough coins to continue saved" + loadedCoins +"coins needed" +updatedCoins);
			hud.notEnoughCoinsContinue = true;
			Invoke("ResetNotEnoughCoins", 1f);
		} else {
			//Plenty of coins
			Debug.Log ("Game Continue"); 
			gameOver.DisableSelf();
			gameCont.PlayerContinue();
			hud.playerContinue();
			tapped = false;
			shouldReact = false;
			GameSettings.usedContinue = true;
			string stringUpdatedCoins = updatedCoins.ToString();
			string savedUpdatedCoins = DataSecurity.Encrypt(stringUpdatedCoins, "314159");
			PlayerPrefs.SetString ("coins", savedUpdatedCoins);
			string savedCoins1 = PlayerPrefs.GetString ("coins");
			string decryptedCoins1 = DataSecurity.Decrypt(savedCoins1, "314159");
			if(decryptedCoins1 == null || decryptedCoins1 == string.Empty){decryptedCoins1 = "0";}
			int loadedCoins1 = int.Parse(decryptedCoins1);
			Debug.Log ("Remaining coins"+loadedCoins1);
			
		}
		
		
		tapped = false;
	}
}//end class
