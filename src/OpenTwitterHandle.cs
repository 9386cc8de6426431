/*
 * After a two-second delay, a touch on this collider opens a social profile URL. The URL is built
 * by appending the collider's object name as the user name.
 */
using UnityEngine;

public class OpenTwitterHandle : MonoBehaviour {
	private const string TWITTER_ADDRESS = "twitter://user?screen_name=";
	public bool tapped = false;
	private bool shouldReact = false;
	// Use this for initialization
	
	void Awake(){
		Invoke("allowInteraction",2f);
	}
	
	void allowInteraction(){
		shouldReact = true;
	}
	
	void OpenTwitterHandleUser(string userName) {
        Application.OpenURL(TWITTER_ADDRESS + userName);
    }
	
	void Update () {
		if(shouldReact){
			int i = 0;
			foreach (Touch touch in Input.touches) {
				if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
					
					i += 1;
					
					Vector3 cursorPos = Camera.main.ScreenToWorldPoint(touch.position);
					Vector2 cp = new Vector2(cursorPos.x, cursorPos.y);
					if(collider2D == Physics2D.OverlapPoint(cp) && !tapped) {
						tapped = true;
						string userName = collider2D.name;
						OpenTwitterHandleUser(userName);
					}
				}else{
					// Any ended or cancelled touch clears tapped, so a held finger opens the link
					// only once.
					tapped = false;
				}
			}
		}
	}
}
