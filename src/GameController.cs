/*
 * Runs a session from character choice through death and continue, and holds the level speed that
 * other objects read. Start either waits for the start button and clears titleScreen a second
 * later, or jumps straight in when GameSettings.rollon is set. StartGame activates the chosen
 * character and raises StartTheGame, and two seconds later BeginGame hands out donuts and sets the
 * starting speed. While a run is live, Update raises the speed in steps. PlayerDead saves progress
 * and raises PlayerDied, and PlayerContinue clears the field and restarts play. All three events
 * are raised without a null check, so each needs a subscriber first.
 */
using UnityEngine;
public class GameController : MonoBehaviour {
	
	/*
	*
	* There are three cameras and canvas parents in this game. 
	* 1 - Title camera 
	* 2 - HUD camera 
	* 3 - Game camera 
	* 
	*  All must be set correctly in order to never have share the same focus on touch/ mouse input.
	* In order to use more than 1 camera set the cameras tag and focus them on the correct canvas and game objects.
	* 
	*/
	
	public GameObject player;
	/// <summary>
	/// Copied from the player's x position on every live frame, for the coin spawner to read.
	/// </summary>
	public float playerX; 

	public float levelSpeed;

	public float saveLevelSpeed;

	public float initialSpeed;

	public float watchSpeed; //debug tool

	public float levelTime;

	public float speedIncrease;
	
	/// <summary>
	/// Counts seconds of live play since the last difficulty step, not world distance, and is reset
	/// to zero at each step.
	/// </summary>
	public float distance;
	
	/// <summary>
	/// Threshold that distance must pass for the next step. It grows by 10 per step, and steps stop
	/// once it reaches 65.
	/// </summary>
	public float difficultyDistance;
	
	public bool gameBegan = false;
	
	public bool titleScreen = true;
	
	public GameObject selectedCharacter; //gets set when startGame button pressed on title screen
	public string characterName;
	public GameObject corey;
	public GameObject tina;
	public GameObject punk;
	public GameObject alien;
	
	public GameObject spawnPos;

	public bool playerDead;
	private int reportedDistance; // the part of this run's score already added to the cumulative distance
	
	/// <summary>
	/// Set by StartGame to the activated character and read by BeginGame, Update and
	/// PlayerContinue, so it stays null until a game starts.
	/// </summary>
	public GameObject Player;
	
	public DonutUI donutUI;
	
	public HUDScript hudCam;
	
	public StartGameButton startButton;
	
	//spawners
	public CoinSpawnerV2 coinSpawn;
	public HazardSpawnerScript hazardSpawn;
	public PowerUpSpawnScript powerUpSpawn;
	public EnemySpawner enemySpawn;
	
	public bool gamePaused = false;
	
	public float screenHeight;
	public bool desktopDebug = false;
	
	public string deviceType = "none"; //not used
	
	 /// <summary>
	 /// On every platform except OS X, vSync is switched off, since Unity ignores targetFrameRate
	 /// while vSync is on.
	 /// </summary>
	 void Awake () {
		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
           	{
			}
		else{
			QualitySettings.vSyncCount = 0;
		}  
		
		Application.targetFrameRate = 60;
	}
	
	// Use this for initialization
	void Start () {
		
		// Each scene load makes the continue available again.
		GameSettings.usedContinue = false;
		
		if(GameSettings.rollon){//rolling credits are shown if you got the best rank and you're playing the best character
			//skip starting the game
			titleScreen = false;
			//call StartGame in 1, this makes the StartCharacter perform all its functions(turning on character model)
			//make sure the StartCharacter loads the right character if you got the best rank in another character
			Invoke ("StartGame",1f);
		}
		else{
			// StartTapped unsubscribes itself, so this handler reacts to a single tap only.
			startButton.StartTapped += StartTapped;
		}
		
	}
	
	private void UpdateAchievements(){

		// Stored totals are loaded first so the distance and donuts thrown since the last report
		// (a continued run reports again) add onto them. The totals are then reported and saved,
		// and the per-run counters are cleared.
		AchievementManager.LoadAllScores();
		
		AchievementManager.distance = ScoreManager.score;
		
		AchievementManager.cumulativeDistance += ScoreManager.score - reportedDistance;
		reportedDistance = ScoreManager.score;
		AchievementManager.totalDonuts += DonutManager.thrownDonuts;
		DonutManager.thrownDonuts = 0;

		AchievementManager.ReportAll();
		
		AchievementManager.SaveAllScores();

		
		AchievementManager.ResetAll();//reset game acheivements recorded totals 
	}

	private void StartTapped()
	{
		Debug.Log("Start tapped");
		startButton.StartTapped -= StartTapped;
		Invoke ("SetTitleScreen", 1f);
	}
	
	
	void SetTitleScreen(){//called after a delay so a screen touch doesn't jump in to the game
		titleScreen = false;
	}
	
	
	public void StartGame(){
		
		if(!titleScreen){//first detect menu/title screen still active, starts done delayed to prevent instantly hitting character when touched to go
			//beginning of game, and starting in middle of choosing character
			
			Debug.Log ("Start Game");
			
			// In a normal start the name comes from the selected title-screen object. When rollon
			// skipped the title it comes from GameSettings.character. In both cases desktopDebug
			// on OS X forces the default name.
			if(!GameSettings.rollon){
				if(desktopDebug){
					//desktop, use default character
					if(Application.platform == RuntimePlatform.OSXPlayer  ||Application.platform == RuntimePlatform.OSXEditor){
						characterName = "CoreySelect";
					}
					else{
						characterName = selectedCharacter.name;
					}
				}else{
					characterName = selectedCharacter.name;
				}
			}else{ //rollon true, game load test level for credits
				//same as above
				if(desktopDebug){
					//desktop, use default character
					if(Application.platform == RuntimePlatform.OSXPlayer  ||Application.platform == RuntimePlatform.OSXEditor){
						characterName = "CoreySelect";
					}
					else{
						characterName = GameSettings.character;
					}
				}else{
					characterName = GameSettings.character;
				}
			}
			
			if(characterName == "CoreySelect"){
			corey.SetActive(true);
			Player = corey;
			}
			else if(characterName == "TinaSelect"){
			tina.SetActive(true);
			Player = tina;
			}
			else if(characterName == "PunkSelect"){
			punk.SetActive(true);
			Player = punk;
			}
			else if(characterName == "AlienSelect"){
			alien.SetActive(true);
			Player = alien;
			hudCam.playingAlien = true; //HUD shake must not affect the Alien
			}else{//Corey default as a fail safe
				corey.SetActive(true);
				Player = corey;
			}
		
			// BeginGame runs two seconds later and compares Player.name without the Select suffix,
			// so the character object names must match the checks there.
			StartTheGame(Player);//calls start functions on player which are held in delegate
			
			Invoke ("BeginGame", 2f); //2s delay for all actions to be performed, character placement etc
		}
		
	}//END STARTGAME
	
	
    public delegate void StartGameHandler (GameObject player);
    public event StartGameHandler StartTheGame;
	
	public delegate void PlayerDeathHandler ();
    public event PlayerDeathHandler PlayerDied;
	
	public delegate void PlayerContinueHandler ();
    public event PlayerContinueHandler PlayerContinued;
	
	/// <summary>
	/// Coins and best score are saved before PlayerDied is raised, so listeners already see the
	/// stored totals for this run. Clearing rollon makes the next Start wait for the start button
	/// again.
	/// </summary>
	public void PlayerDead(){
		playerDead = true;
		GameSettings.rollon = false;
		SaveUserPrefs();
		PlayerDied();
		
		if(AchievementManager.authenticated){
			UpdateAchievements();
		}
		
	}
	
	/// <summary>
	/// Listeners run after playerDead is cleared. Every object tagged Enemy or Hazards is destroyed
	/// before the saved speed returns and the spawners restart.
	/// </summary>
	public void PlayerContinue(){
		playerDead = false;
		PlayerContinued();//call delegate functions with no return
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject e in enemies){
			Destroy (e);
		}
		GameObject[] hazards = GameObject.FindGameObjectsWithTag("Hazards");
		foreach(GameObject e in hazards){
			Destroy (e);
		}
		ContinueSpeed();
		Player.GetComponent<PlayerController>().PlayerContinue();
		// Tops glazed up to three but keeps a larger count, and shows the current special donut in
		// the UI again.
		if(DonutManager.glazed < 3){//give the player three glazed  donuts
			DonutManager.glazed = 3;
		}
		if(DonutManager.donutType == 3){//also give a special donut 
			donutUI.CurrentDonut ("RainbowPony");
		}else if(DonutManager.donutType == 2){
			donutUI.CurrentDonut ("FatElvis");
		}else if(DonutManager.donutType == 1){
			donutUI.CurrentDonut ("GooeyButter");
		}
		
		
		coinSpawn.ContinueSpawning();
		enemySpawn.ContinueSpawning();
		hazardSpawn.ContinueSpawning();
		powerUpSpawn.ContinueSpawning();
	}
	
	/// <summary>
	/// Adds this run's coins to the decrypted stored total and re-encrypts the sum; for example,
	/// 1200 stored plus 300 collected saves 1500. The best score is rewritten only when this run's
	/// score is strictly higher.
	/// </summary>
	private void SaveUserPrefs(){
		//coins
		string savedCoins = PlayerPrefs.GetString ("coins");
		string rawValue = DataSecurity.Decrypt(savedCoins, "314159");
		if(rawValue == null || rawValue == string.Empty)//catch to stop parsing a blank string and crashing
		{
			rawValue = "0";
		}
		int loadedCoins = int.Parse (rawValue);
		int collectedCoins = ScoreManager.coins + loadedCoins;
		string collectedCoinsString = collectedCoins.ToString();
		string scrambledCoins = DataSecurity.Encrypt(collectedCoinsString, "314159");
		PlayerPrefs.SetString ("coins", scrambledCoins);
		
		//high score
		string scrambled = PlayerPrefs.GetString ("bestscore");
		string savedValue = DataSecurity.Decrypt(scrambled, "314159");
		if(savedValue == null || savedValue == string.Empty)//catch to stop parsing a blank string and crashing
		{
			savedValue = "0";
		}
		
		int loadedBestDist = int.Parse(savedValue);
		int currentBestDist = ScoreManager.score;
		if(loadedBestDist < currentBestDist){
			string currentBestDistString = currentBestDist.ToString();
			string scrambledDist = DataSecurity.Encrypt(currentBestDistString, "314159");
			PlayerPrefs.SetString ("bestscore", scrambledDist);
		}
	}
	
	private void LoadUserPrefs(){
		
		string scrambledValue = PlayerPrefs.GetString ("coins");
		Debug.Log (scrambledValue);
		string rawValue = DataSecurity.Decrypt(scrambledValue, "314159");
		Debug.Log (rawValue);
	}

	public void SaveUserCoins(){ //call from donut firing - not used
		string scrambledValue = PlayerPrefs.GetString ("coins"); 
		string rawValue = DataSecurity.Decrypt(scrambledValue, "314159");
		if(rawValue == null || rawValue == string.Empty){rawValue = "0";}
		int loadedCoins = int.Parse (rawValue);
		int collectedCoins = ScoreManager.coins + loadedCoins;
		string collectedCoinsString = collectedCoins.ToString();
		string scrambledCoins = DataSecurity.Encrypt(collectedCoinsString, "314159");
		PlayerPrefs.SetString ("coins", scrambledCoins); 
		Debug.Log(scrambledCoins);
	}
	
	/// <summary>
	/// Returns the decrypted stored coin total, or 0 when nothing readable is saved.
	/// </summary>
	public int LoadAndReturnUserCoins(){ //or load on start and subtract from loaded value after game
		string scrambledValue = PlayerPrefs.GetString ("coins"); 
		string rawValue = DataSecurity.Decrypt(scrambledValue, "314159");
		if(rawValue == null || rawValue == string.Empty){rawValue = "0";}
		int loadedCoins = int.Parse (rawValue);
		return loadedCoins;
	}
	
	/// <summary>
	/// Every donut counter is cleared first, and then each run starts with three glazed. Each of
	/// the three non-default characters also gets one special donut and sets donutType 1, 2 or 3 to
	/// match.
	/// </summary>
	private void BeginGame()
    {//second delay for setting ending the level start logic and enabling level function
		DonutManager.glazed = 0;
		DonutManager.rainbow = 0;
		DonutManager.elvis = 0;
		DonutManager.gooey =0;
		DonutManager.donutType = 0;
		DonutManager.specialDonut = false;
		DonutManager.thrownDonuts = 0;
		
		DonutManager.glazed = 3;
		if(Player.name == "Tina"){
			DonutManager.gooey = 1;
			DonutManager.donutType = 1;
			DonutManager.specialDonut = true;
		}else if(Player.name == "Punk"){
			DonutManager.elvis = 1;
			DonutManager.donutType = 2;
			DonutManager.specialDonut = true;
		}else if(Player.name =="Alien"){
			DonutManager.rainbow = 1;
			DonutManager.donutType = 3;
			DonutManager.specialDonut = true;
		}
		
		if(DonutManager.donutType == 3){
			donutUI.CurrentDonut ("RainbowPony");
		}else if(DonutManager.donutType == 2){
			donutUI.CurrentDonut ("FatElvis");
		}else if(DonutManager.donutType == 1){
			donutUI.CurrentDonut ("GooeyButter");
		}
		
		SetSpeed(initialSpeed);
		// gameBegan gates Update, so distance and difficulty only start counting after the
		// two-second delay.
		gameBegan = true;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		watchSpeed = levelSpeed;//debug only - see in inspector
		
		if(gameBegan && !playerDead){ //don't test for PlayerX when it doesn't exist
			playerX = Player.transform.position.x; //keep updating to pass to coinSpawnV2 script
			
			distance += Time.deltaTime;//see distance travelled
			
			DistanceDifficulty();
		}
		
	}
	
	
	void DifficultyTimer(){ 
		if(!playerDead){
			levelTime += 0.5f;
			if(levelTime>65){
				levelTime =65;
			}
			else{
				Invoke ("IncreaseDifficulty",levelTime);//increases after longer delay
			}
		}
	}//end DifficultyTimer
	
	/// <summary>
	/// Example with a starting threshold of 5: steps come after 5, 15, 25, 35, 45 and 55 more
	/// seconds, six in all. After that the threshold sits at 65 and the speed stops rising here.
	/// </summary>
	void DistanceDifficulty(){
		if(difficultyDistance < 65 && distance > difficultyDistance){
			distance = 0;
			difficultyDistance += 10;
			IncreaseDifficulty();
		}
	}
	
	void AddGlazed(){
		DonutManager.glazed++;
	}
	
	/// <summary>
	/// Does nothing once the player is dead.
	/// </summary>
	void IncreaseDifficulty() {
		if(!playerDead){
		IncreaseSpeed(speedIncrease);
		hudCam.displayMessage("speedup");
		}
	}
	
	void SetSpeed(float speed){
		levelSpeed = speed;
	}
	
	
	/// <summary>
	/// Speeding up lowers both hazard spawn bounds by eight times the change and widens the
	/// second-hazard margin by 0.5, and slowing down undoes exactly that. Example: a 0.25 increase
	/// lowers spawnMin and spawnMax by 2.
	/// </summary>
	void UpdateSpawners(float speed, bool increase) {
	
		if(increase){
            hazardSpawn.spawnMin -= speed*8;
            hazardSpawn.spawnMax -= speed*8;
            hazardSpawn.secondHazardMargin += 0.5f;        
		}else{
            hazardSpawn.spawnMin += speed*8;
            hazardSpawn.spawnMax += speed*8;
            hazardSpawn.secondHazardMargin -= 0.5f;
		}

	}
	
	public void IncreaseSpeed(float speed) {
		levelSpeed += speed;
		UpdateSpawners(speed,true);
	}
	
	public void SlowSpeed(float speed) {
		levelSpeed -= speed;
		UpdateSpawners (speed,false);
	}
	
	public void StopSpeed(){
		gamePaused = true;
		saveLevelSpeed = levelSpeed;
		levelSpeed = 0;//stop moving
	}
	
	/// <summary>
	/// Restores whatever StopSpeed saved, and PlayerContinue relies on it to resume after death.
	/// </summary>
	public void ContinueSpeed(){
		gamePaused = false;
		levelSpeed = saveLevelSpeed; //resume at correct speed
	}
	
	public float getSpeed(){
		return levelSpeed;
	}
}//end class
