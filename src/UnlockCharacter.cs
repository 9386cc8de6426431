/*
 * Lets the player buy the selected character by touching this object while the buy menu shows.
 * Coins and unlock flags are stored encrypted in PlayerPrefs. A purchase updates the
 * character, its lock icon and the HUD, while too few coins show the HUD warning for one second.
 */
using UnityEngine;

public class UnlockCharacter : MonoBehaviour {
	
	public GameObject buyChar;
	public GameController gameCont;
	
	/// <summary>
	/// Blocks repeated purchases while a touch is held, and is cleared once no finger is down.
	/// </summary>
	bool shouldClose = false;
	
	public string selectedCharForUnlock;
	
	public HUDScript hud;
	
	public int characterCost;
	
	void Update(){
		if(!gameCont.titleScreen && ! gameCont.gameBegan && hud.showingUnlockMenu){
            int i = 0;
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
                {
                    i++;
                    Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    // A purchase happens only when the collider OverlapPoint returns is this
                    // object's own.
                    if (collider2D == Physics2D.OverlapPoint(touchPos))
                    {
                        if (!shouldClose)
                        {
                            shouldClose = true;
                            UnlockChar();
                        }
                    }
                }
            }
            if (i == 0)
                ResetShouldClose();
			
			
			
            

		}
	}
	
	void ResetNotEnoughCoins(){
		hud.notEnoughCoins = false;
	}
	
	void ResetShouldClose(){
		shouldClose = false;
	}
	
	void UnlockChar(){
        string strCoins = PlayerPrefs.GetString("coins");
        string strCoinsCheck = DataSecurity.Decrypt(strCoins, "314159");
        // A missing or empty save counts as zero coins, and int.Parse throws on any other text
        // that isn't a number.
        if (strCoinsCheck == null || strCoinsCheck == string.Empty)
            strCoinsCheck = "0";

        int currentCoins = int.Parse(strCoinsCheck);

		int newCoins = currentCoins - characterCost;
        // For example, 100 coins against a cost of 250 gives -150 and shows the warning, while 300
        // coins leaves 50 to save.
        if(newCoins < 0){
			Debug.Log("Not enough coins to buy character");
			hud.notEnoughCoins = true;
			Invoke ("ResetNotEnoughCoins", 1.0f);
		}else{
			Debug.Log ("Unlocked " + selectedCharForUnlock + " for " + characterCost + " remainder = " + newCoins );
			
	        string isUnlocked = DataSecurity.Encrypt("Yes", "314159");
			PlayerPrefs.SetString(selectedCharForUnlock, isUnlocked);
			
	        string newCoinsString = newCoins.ToString();
	        string encryptedCoinsString = DataSecurity.Encrypt(newCoinsString, "314159");
			PlayerPrefs.SetString("coins", encryptedCoinsString);
			
			// The character object must have the same name as the save key, or Find returns null
			// and the next line throws.
			GameObject character = GameObject.Find(selectedCharForUnlock);
			character.GetComponent<CharacterSelect>().unlocked = true;
			character.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			
			// Matching is by substring, so a name containing several of these words takes the
			// first branch.
			if(selectedCharForUnlock.Contains("Tina")){
				hud.tinaUnlocked = true;
				hud.lock3.GetComponent<LockSpecific>().HideSelf();
			}else if(selectedCharForUnlock.Contains("Punk")){
				hud.punkUnlocked = true;
				hud.lock2.GetComponent<LockSpecific>().HideSelf();
			}else if(selectedCharForUnlock.Contains("Alien")){
				hud.alienUnlocked = true;
				hud.lock1.GetComponent<LockSpecific>().HideSelf();
			}
							
			foreach(Transform child in buyChar.transform){
				child.renderer.enabled = false;
			}		
			
			hud.showingUnlockMenu = false;
		}
		// Runs on both outcomes, so the coin display is refreshed.
		hud.updateCoins();
	}
}
