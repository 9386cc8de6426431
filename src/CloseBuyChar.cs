/*
 * Closes the character-purchase panel when a touch lands on this object's collider between the
 * title screen and the start of a run. Closing hides every child renderer of the panel and clears
 * the HUD's unlock-menu flag.
 */
using UnityEngine;

public class CloseBuyChar : MonoBehaviour {
	public GameObject buyChar;
	public GameController gameCont;
	private bool shouldClose = false;
				
	void Update () {
		if(!gameCont.titleScreen && !gameCont.gameBegan){
		int i = 0;
		foreach (Touch touch in Input.touches) {
			if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
				
				i += 1;
				
				Vector3 cursorPos = Camera.main.ScreenToWorldPoint(touch.position);
				Vector2 cp = new Vector2(cursorPos.x, cursorPos.y);
				// A touch only counts when this collider is the one OverlapPoint finds at that
				// world point.
				if(collider2D == Physics2D.OverlapPoint(cp) && !shouldClose ) {
					//CLOSE BUTTON PRESSED
					shouldClose = true;
					CloseMenu();
				}
						
						
				}
			}//end foreach
		}
	}
	
	private void CloseMenu(){
		foreach(Transform child in buyChar.transform){

			child.renderer.enabled = false;
			
		}//end foreach
		shouldClose = false;
		
		GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<HUDScript>().showingUnlockMenu = false;
		
	}
}
