/*
 * The HUD camera's controller. During a run it sets ScoreManager.score from the distance run and
 * draws it with the coins. On the select screen it shows the lock icon of each skater still locked
 * (lock1 alien, lock2 punk, lock3 tina) and, while the buy menu is open, the skater's name and cost
 * and the saved coins. It shows the not-enough-coins notices, the messages asked for by name and
 * holds the coin chime's pitch, which rises with each coin and falls back after a second without.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour {
	
	public GameController gameCont;
	public GameOver gameOver;
	public GUIStyle customText;
	public GameObject[] messages; // shown by name, each removed by its UICleanUp
	
	public float coinPitch = 1f;
	public bool showingUnlockMenu = false;
	public bool notEnoughCoins = false;
	public bool notEnoughCoinsContinue = false;
	public bool tinaUnlocked = false;
	public bool punkUnlocked = false;
	public bool alienUnlocked = false;
	public bool playingAlien = false;
	
	public GameObject lock1;
	public GameObject lock2;
	public GameObject lock3;
	
	private int playerCost;
	private string playerName;
	private int savedCoins;
	private float startX;
	private bool locksShown = false;
	private float lastPitch = 1f;
	private float pitchTime;
	
	void Start() {
		ScoreManager.score = 0;
		ScoreManager.coins = 0;
		tinaUnlocked = IsUnlocked("TinaSelect");
		punkUnlocked = IsUnlocked("PunkSelect");
		alienUnlocked = IsUnlocked("AlienSelect");
		updateCoins();
		gameCont.StartTheGame += GameStarted;
	}
	
	bool IsUnlocked(string character) {
		return DataSecurity.Decrypt(PlayerPrefs.GetString(character), "314159") == "Yes";
	}
	
	void GameStarted(GameObject player) {
		gameCont.StartTheGame -= GameStarted;
		startX = player.transform.position.x;
		locksShown = true;
		lock1.GetComponent<LockSpecific>().HideSelf();
		lock2.GetComponent<LockSpecific>().HideSelf();
		lock3.GetComponent<LockSpecific>().HideSelf();
	}
	
	void ShowLock(GameObject lockIcon, bool unlocked) {
		if(!unlocked) {
			LockSpecific lockSpecific = lockIcon.GetComponent<LockSpecific>();
			lockSpecific.SetPos();
			lockSpecific.ShowSelf();
		}
	}
	
	void Update() {
		// the select screen comes once the title has gone
		if(!locksShown && !gameCont.titleScreen && !gameCont.gameBegan && !GameSettings.rollon) {
			locksShown = true;
			ShowLock(lock1, alienUnlocked);
			ShowLock(lock2, punkUnlocked);
			ShowLock(lock3, tinaUnlocked);
		}
		
		if(gameCont.gameBegan && !gameCont.playerDead) {
			ScoreManager.score = (int)(gameCont.playerX - startX);
		}
		
		if(coinPitch != lastPitch) {
			lastPitch = coinPitch;
			pitchTime = 1f;
		} else if(coinPitch != 1f) {
			pitchTime -= Time.deltaTime;
			if(pitchTime <= 0) {
				coinPitch = 1f;
				lastPitch = 1f;
			}
		}
	}
	
	void OnGUI() {
		if(gameCont.gameBegan && !gameCont.playerDead) {
			GUI.Label(new Rect(20, 10, 300, 40), ScoreManager.score + "ft", customText);
			GUI.Label(new Rect(20, 50, 300, 40), "Coins: " + ScoreManager.coins, customText);
		}
		if(showingUnlockMenu) {
			GUI.Label(new Rect(Screen.width / 2 - 150, 60, 300, 40), playerName, customText);
			GUI.Label(new Rect(Screen.width / 2 - 150, 100, 300, 40), "Cost: " + playerCost, customText);
			GUI.Label(new Rect(Screen.width / 2 - 150, 140, 300, 40), "Your coins: " + savedCoins, customText);
		}
		if(notEnoughCoins || notEnoughCoinsContinue) {
			GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2, 300, 40), "Not enough coins!", customText);
		}
	}
	
	public void setPlayerCost(int cost) {
		playerCost = cost;
	}
	
	public void setPlayerName(string name) {
		playerName = name;
	}
	
	public void updateCoins() {
		savedCoins = gameCont.LoadAndReturnUserCoins();
	}
	
	public void displayMessage(string messageName) {
		foreach(GameObject message in messages) {
			if(message.name == messageName) {
				Instantiate(message, message.transform.position, Quaternion.identity);
			}
		}
	}
	
	// After a continue the game over buttons go again, and the coins already saved at the death
	// count no more in this run.
	public void playerContinue() {
		ScoreManager.coins = 0;
		gameOver.continueButton.HideSelf();
		gameOver.tweetButton.HideSelf();
	}
}
