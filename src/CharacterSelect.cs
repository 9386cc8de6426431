using UnityEngine;

public class CharacterSelect : MonoBehaviour {
	
	private GameController gameCont;
	private Animator anim;
	
	private bool notSelected = false; // if not selected quit
	private bool characterChosen = false; // character chosen active after drag
	
	private StartGameButton startButton;
	
	public bool unlocked = false; // character is unlocked if true and locked otherwise

	public GameObject buyChar; // buy character game object
	private UnlockCharacter unlockChar; // unlockCharacter script GetComponentInChildren
	public HUDScript hud; // hud controller
	
	public int tinaCost = 500;
	public int punkCost = 2500;
	public int alienCost = 10000;

	
	void Awake() {
		unlockChar = buyChar.GetComponentInChildren<UnlockCharacter>();
		
		// set Corey as unlocked if not the case already, necessary for os upgrades/wipes
		if(gameObject.name == "CoreySelect") {
			string checkDataIfIn = DataSecurity.Encrypt("Yes", "314159");
			PlayerPrefs.SetString(gameObject.name, checkDataIfIn);
		}
		
		// check player prefs if unlocked
		string lockedState = PlayerPrefs.GetString(gameObject.name);
		string yesOrNo = DataSecurity.Decrypt(lockedState, "314159");
		
		if(yesOrNo == "Yes") {
			Debug.Log (gameObject.name + "Unlocked");
			unlocked = true;
		}
		else {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			sr.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
		
		
		
		gameCont = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		anim = GetComponent<Animator>();
		
		if(GameSettings.rollon) { // if game is previously called by GC/Twitter
			
			// override if running on OSX
			if(gameCont.desktopDebug && (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)) {
				GameSettings.character = "CoreySelect";
			}
			
			if(GameSettings.character == gameObject.name) { // if this character is one selected to come back
				Invoke("DeactivateSelf", 3.0f); // set inactive
				characterChosen = true;
			}
			else {
				Vector3 temp = transform.localScale; // get the scale
				temp.x *= -1; // invert the scale
				transform.localScale = temp; // flip character
				
				anim.SetTrigger("Leave"); // trigger them to move
                notSelected = true;
				characterChosen = true; // quits the update to prevent clicking
			}	
		}
		else if(gameCont.desktopDebug && (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)){
			// Get StartButton and listen
			startButton = GameObject.FindGameObjectWithTag("Start").GetComponent<StartGameButton>();
			startButton.StartTapped += StartTapped;
		}
	}
	
	void StartTapped() {
		Debug.Log ("Start Tapped Character");
		GameSettings.character = "CoreySelect";
		
		if(GameSettings.character == gameObject.name) {
			gameCont.titleScreen = false;
			gameCont.StartGame();
			Invoke("DeactivateSelf", 2.0f); // set inactive
			characterChosen = true;
		}
		else { // User select a bad apple
			Vector3 temp = transform.localScale;
			temp.x *= -1;
			transform.localScale = temp;
			
			anim.SetTrigger("Leave");
            notSelected = true;
			characterChosen = true; // quits the update
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!gameCont.titleScreen && !hud.showingUnlockMenu) { // only track fingers on gameplay screen
		
			if(!characterChosen) { // stay active until character chosen
			
				int i = 0;
				// Track fingers if greater than 0
				foreach (Touch touch in Input.touches) {
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
						i++;
						
						// convert touch pos to world space
						Vector3 temp = Camera.main.ScreenToWorldPoint(touch.position);
						Vector2 wp = new Vector2(temp.x, temp.y);
						
						if (collider2D == Physics2D.OverlapPoint(wp)) { // check if this character tapped
							if(unlocked) {
								gameCont.selectedCharacter = collider2D.gameObject; // hold on to gameobject
							}
							else {
								unlockChar.selectedCharForUnlock = gameObject.name;
								ShowMenu(gameObject.name);
							}
						}
					}
					else if (touch.phase == TouchPhase.Ended && gameCont.selectedCharacter) { // if phase is ended and character not null
						
						if(gameCont.selectedCharacter.name == gameObject.name) { // Character Selected and dragged (ended) is this character
							Debug.Log (gameCont.selectedCharacter.name);
							gameCont.StartGame(); // start the game for player
							
							Invoke ("DeactivateSelf", 2.0f);
							characterChosen = true;
						}
						else { // User select a bad apple
							Vector3 temp = transform.localScale;
							temp.x *= -1;
							transform.localScale = temp;
							
							anim.SetTrigger("Leave");
                            notSelected = true;
							characterChosen = true;
						}
						
					} // end if touch	phase character not null
				}// end foreach
				
			}	// end if characterNotChosen
			
			if(notSelected && Time.timeScale == 1f) { // move this player offscreen. Only allow when timeScale is 1 - freeze bug
				Vector3 tempPos = transform.position;
				tempPos.x -= 0.02f;
				transform.position = tempPos;
			}
		}//end if titlescreen active
		
		
		
	}// end update
	
	void ShowMenu(string selectedCharForUnlock) {
		// Get All children in buyChar gameObject
		foreach(Transform child in buyChar.transform) {
			child.renderer.enabled = true;
		}
		
		int cost = 0;
		string nameChar = "none";
		if(selectedCharForUnlock == "TinaSelect") {
			cost = tinaCost;
			nameChar = "Susie";
		}
		else if(selectedCharForUnlock == "PunkSelect") {
			cost = punkCost;
			nameChar = "Punk";
		}
		else if(selectedCharForUnlock == "AlienSelect") {
			cost = alienCost;
			nameChar = "Alien";
		}
		unlockChar.characterCost = cost; // set the cost for respective character
		GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<HUDScript>().setPlayerCost(cost); // set the cost in HUD
		GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<HUDScript>().setPlayerName(nameChar); // set name
		GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<HUDScript>().showingUnlockMenu = true; // displaying unlock the character	
	}
	
	void DeactivateSelf() {
		gameObject.SetActive(false);
	}
	
	void CleanUp() {
		Destroy(gameObject);
	}
}
