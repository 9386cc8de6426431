/*
 * Raises StartTapped from the Start input button or from a touch over this collider, and
 * StartWasTapped can also be called directly.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour {
	
	public delegate void StartButtonHandler();
	public event StartButtonHandler StartTapped;
	private bool startTapped = false;
		
	// called from touchtostart
	public void StartWasTapped() {
		StartTapped();
	}
	
	void Update() {
		
		if(Input.GetButtonDown("Start") && !startTapped) {
			StartWasTapped();
			startTapped = true;
		}
		
		
		int i = 0;
			// Track fingers if greater than 0
			foreach (Touch touch in Input.touches) {
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
					i++;
					
					// convert touch pos to world space
					Vector3 temp = Camera.main.ScreenToWorldPoint(touch.position);
					Vector2 wp = new Vector2(temp.x,temp.y);
					
					// Without the startTapped guard, a held touch or a second finger would fire
					// the event again every frame.
					if (collider2D == Physics2D.OverlapPoint(wp) && !startTapped) {
						StartWasTapped();
						startTapped = true;
					}
				}
			}
	}

}
