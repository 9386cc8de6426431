/*
 * Shows the end-of-run results screen. Awake hides it and chooses a virtual resolution from the
 * main camera's aspect ratio. ShowSelf turns the screen and its buttons on and loads the saved
 * best distance and total coins from PlayerPrefs, passed through DataSecurity.Decrypt. It also
 * copies this run's score and coins from ScoreManager. OnGUI scales the GUI matrix so that layout
 * fields act as fractions of the virtual size. It then draws either a split layout, with labels in
 * the alien font, or a single-string layout.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	public GUIStyle customText;
	public GUIStyle alienFont;
	public Font twentypt;
	
	private int distance;
	private int coins;
	public bool displaying;
	private bool adding;
	
	public AudioClip gameOverClip;
	public AudioClip coinClip;
		
	// Scores
	public float x, y, w, h;
	public float x2, y2, w2, h2;
	public float x3, y3, w3, h3;
	public float x4, y4, w4, h4;
	
	public float alienFtX, bestScoreX, bestScoreY, totalCoinsX, totalCoinsY;
	public float bestScoreX2, bestScoreY2, totalCoinsX2, totalCoinsY2, alienFtX2;
	
	public Camera hudCam;
	
	public HUDScript hud;
	
	public float virtualWidth;
	public float virtualHeight;
	
	public string bestDistance;
	public string totalCoins;
	
	public UILayoutHelper coin1;
	public UILayoutHelper coin2;
	
	public Continuescript continueButton;
	public TweetTap tweetButton;
	
	void Awake() {
		audio.volume = 0.3f;
		
		DisableSelf();
		
		// Thresholds fall through: a 16:9 aspect of about 1.78 gives 1136×640, an aspect of 1.6
		// gives 960×640, and 1.33 gives 1024×768.
		if( Camera.main.aspect >= 1.7) {
			Debug.Log("16:9");
			virtualWidth = 1136;
			virtualHeight = 640;
		} else if( Camera.main.aspect >= 3.0/2.0) {
			Debug.Log("3:2");
			virtualWidth = 960;
			virtualHeight = 640;
		} else {
			Debug.Log("4:3");
			virtualWidth = 1024;
			virtualHeight = 768;
		}
	}
	
	public void DisableSelf()
	{
		// Every direct child must have a renderer, otherwise child.renderer is null and this
		// throws.
		foreach (Transform child in transform)
		{
		    child.renderer.enabled = false;
		}
		gameObject.SetActive(false);
		// The two coin helpers are hidden on their own, apart from the child loop.
		coin1.renderer.enabled = false;
		coin2.renderer.enabled = false;
	}
	
	public void ShowSelf() {
		
		// The object is activated first, before its children's renderers are turned on.
		gameObject.SetActive(true);
		
		foreach (Transform child in transform)
		{
		    child.renderer.enabled = true;
		}
		coin1.showSelf();
		coin2.showSelf();
		continueButton.showSelf();
		tweetButton.showSelf();
	
		
		loadSavedData();
		
		displaying = true;
		// Takes this run's values when the screen opens; later changes to ScoreManager are not
		// shown.
		distance = ScoreManager.score;
		
		coins = ScoreManager.coins;
		
		
		audio.PlayOneShot(gameOverClip);
		
	}
	
	void loadSavedData() {
		string coinData = PlayerPrefs.GetString("coins");
		string coinDataDecrypted = DataSecurity.Decrypt(coinData, "314159");
		totalCoins = coinDataDecrypted;
		
		string distanceData = PlayerPrefs.GetString("bestscore");
		string distanceDataDecrypted = DataSecurity.Decrypt(distanceData, "314159");
		
		
		bestDistance = distanceDataDecrypted;
	}
	
	void startAdding() {
		adding = true;
		
		playCoinsWhileAdding();
	}
	
	/// <summary>
	/// Plays the coin clip and schedules itself again every 0.3 seconds for as long as adding stays
	/// true.
	/// </summary>
	void playCoinsWhileAdding() {
		if(adding) {
			
			audio.PlayOneShot(coinClip, 0.3f);
			Invoke("playCoinsWhileAdding", 0.3f);
		}
	}
	
	void OnGUI () 
	{
		// Maps virtual coordinates to the screen; for example, 1920×1080 with 1136×640 scales x by
		// about 1.69 and y by 1.6875.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / virtualWidth, Screen.height / virtualHeight , 1));
		
		if(displaying) {
			
			//Best Distance
			if(hud.playingAlien == true) {
				
				GUI.Label( new Rect(virtualWidth * bestScoreX, virtualHeight * bestScoreY, virtualWidth * w, virtualHeight * h), "Best:" , alienFont);
				GUI.Label( new Rect(virtualWidth * bestScoreX2, virtualHeight * bestScoreY2, virtualWidth * w2, virtualHeight * h2), bestDistance , customText);
				
				Vector2 size = customText.CalcSize(new GUIContent(bestDistance));
				
				// Puts "ft." after the measured width of the best-distance text, so the label
				// follows numbers of any length.
				GUI.Label( new Rect(virtualWidth * alienFtX2 + size.x , virtualHeight * bestScoreY2, virtualWidth * w, virtualHeight * h), "ft.", alienFont);
				//Total Coins
				GUI.Label( new Rect(virtualWidth * totalCoinsX, virtualHeight * totalCoinsY, virtualWidth * w3, virtualHeight * h3), "Total:", alienFont);
				
				GUI.Label( new Rect(virtualWidth * totalCoinsX2, virtualHeight * totalCoinsY2, virtualWidth * w3, virtualHeight * h3), totalCoins, customText);
				
				// Distance
				//Score
				GUI.Label( new Rect(virtualWidth * x, virtualHeight * y, virtualWidth * w, virtualHeight * h), "Score:", alienFont);
				
				GUI.Label( new Rect(virtualWidth * x2, virtualHeight * y2, virtualWidth * w2, virtualHeight * h2), distance.ToString(), customText);
				
				Vector2 size2 = customText.CalcSize(new GUIContent(distance.ToString()));
				
				GUI.Label( new Rect(virtualWidth * alienFtX + size2.x, virtualHeight * y, virtualWidth * w, virtualHeight * h), "ft.", alienFont);
				
				//Coins
				GUI.Label( new Rect(virtualWidth * x3, virtualHeight * y3, virtualWidth * w3, virtualHeight * h3), "Coins:", alienFont);
				GUI.Label( new Rect(virtualWidth * x4, virtualHeight * y4, virtualWidth * w3, virtualHeight * h3), coins.ToString(), customText);
				
			} else {
				
				// Without the alien font, each label and its value are joined into one string in
				// customText.
				GUI.Label( new Rect(virtualWidth * bestScoreX, virtualHeight * bestScoreY, virtualWidth * w, virtualHeight * h), "Best:" + bestDistance+ "ft.", customText);
				//Total Coins
				GUI.Label( new Rect(virtualWidth * totalCoinsX, virtualHeight * totalCoinsY, virtualWidth * w3, virtualHeight * h3), "Total:" + totalCoins, customText);
				
				// Distance
		
				GUI.Label( new Rect(virtualWidth * x, virtualHeight * y, virtualWidth * w, virtualHeight * h), "Score:" + distance + "ft.", customText);
				
				//Coins
				GUI.Label( new Rect(virtualWidth * x3, virtualHeight * y3, virtualWidth * w3, virtualHeight * h3), "Coins:" + coins, customText);
			}
		}
	}
}
