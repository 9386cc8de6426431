/*
 * When touched, the share button tries to post the current score through the Twitter app's URL
 * scheme, and falls back to the web intent if the app does not take over. HideSelf and showSelf
 * switch it off and on, and only showSelf arms touch handling. The fallback works by timing.
 * ShareToTwitter clears didGoInBG, opens the app link and checks again 0.3 s later.
 * OnApplicationPause sets the flag if the game was sent to the background in the meantime.
 */
using UnityEngine;
using System.Text;

public class TweetTap : MonoBehaviour {
	
    //Constants
    private const string TWITTER_ADDRESS = "twitter://post?";
    private const string Twitter_Browser = "https://twitter.com/intent/tweet?text=";

	public Camera hudCam; // Hud camera for tap
	public GameObject twitterMenu; // gameobject that is a menu derived from twitter
	public GameOver gameOver; // end game screen script
	public HUDScript hudCont; // hud controller
	
	public bool tapped = false;
	private bool shouldReact = false;
	private string textToDisplaySaved = "none";
	
	private bool didGoInBG = false;

	
	void Awake() {
		HideSelf();
	}
	
	public void HideSelf() {
		gameObject.SetActive(false);
		renderer.enabled = false;
	}
	
	public void showSelf() {
		renderer.enabled = true;
		gameObject.SetActive(true);
		shouldReact = true;
	}
	
	void ShareToTwitter(string textToDisplay)
    {
		didGoInBG = false;
        
		Debug.Log ("Attempt from Twitter App");
		
		string escapedString = WWW.EscapeURL(textToDisplay, Encoding.ASCII);
		// EscapeURL encodes spaces as '+', so they are swapped for %20 to keep them as spaces in
		// the posted text.
		string escapedString2 = escapedString.Replace("+", "%20");
		
		
		Application.OpenURL(TWITTER_ADDRESS + "message=" + escapedString2);
		
		// The text is saved so that DidTwitterOpen can resend the same message through the
		// browser.
		textToDisplaySaved = textToDisplay;
		
		Invoke("DidTwitterOpen", 0.3f);
    }
	
	void DidTwitterOpen() {
		if(!didGoInBG) {
			Debug.Log ("Failed, try browser");
			ShareToTwitterViaBrowser(textToDisplaySaved);
		}
	}

 
    void ShareToTwitterViaBrowser(string textToDisplay)
    {
		Debug.Log ("Attempt from Broswer");
		string escapedString = WWW.EscapeURL(textToDisplay, Encoding.ASCII);
		string escapedString2 = escapedString.Replace("+", "%20");
		
		
        Application.OpenURL(Twitter_Browser + escapedString2);
		didGoInBG = false;
    }
	
	void OnApplicationPause(bool pause) {
		if(pause) { // app pushed to bg
			Debug.Log ("Twitter app opened");
			didGoInBG = true;
		}
		else { // app brought back to focus
		}
	}

	void Update () {
	
		if(shouldReact) {		
			int i = 0;
			// Track fingers if greater than 0
			foreach (Touch touch in Input.touches) {
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
					i++;
					
					// convert touch pos to hud space
					Vector3 temp = hudCam.ScreenToWorldPoint(touch.position);
					Vector2 wp = new Vector2(temp.x,temp.y);
					
					// tapped blocks repeats while a finger stays down, and any ended or canceled
					// touch clears it again.
					if (collider2D == Physics2D.OverlapPoint(wp) && !tapped) {
						tapped = true;
						int currScore = ScoreManager.score;
						ShareToTwitter("I just got a score of " + currScore + "ft on #strangevideogame!");
					}
				}
				else {
					tapped = false;
				}
			}
		}
	}
}
