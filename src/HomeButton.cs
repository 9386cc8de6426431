/*
 * Keeps a button pinned to the lower-right corner of the HUD camera, offset by x and y. A touch on
 * its collider while the game-over screen is showing loads scene index 2.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {
	
	public Camera hudCam;
	public GameOver gameOver;
	public float x, y;
	
	void Start() {
		transform.ScreenPlacement(ScreenPosition.LowerRight, new Vector2(x,y), hudCam );
	}
	
	// Update is called once per frame
	void Update () {
		// Placement is repeated every frame, not just in Start.
		transform.ScreenPlacement(ScreenPosition.LowerRight, new Vector2(x,y), hudCam );
		int i = 0;
		foreach (Touch myTouch in Input.touches)
		{
        	if (myTouch.phase != TouchPhase.Canceled && myTouch.phase != TouchPhase.Ended) {
				i++;
				
				Vector3 wp = hudCam.ScreenToWorldPoint(myTouch.position);
				Vector2 touchPos = new Vector2(wp.x, wp.y);
				// OverlapPoint returns one collider at the touch point, so the touch counts only
				// when that collider is this button's.
				if(collider2D == Physics2D.OverlapPoint(touchPos)  && gameOver.displaying) {
	    			Application.LoadLevel(2);
	    		}
			}
		}
	}
}
