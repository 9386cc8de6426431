using UnityEngine;

public class CreditsScreen : MonoBehaviour {
	
	private bool tapped = false;
	
	// Update is called once per frame
	void Update () {
		
		if(!tapped) {
			
			int i = 0;
			// Track fingers if greater than 0
			foreach (Touch touch in Input.touches) {
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
					i++;
					
					// convert touch pos to world space
					Vector3 temp = Camera.main.ScreenToWorldPoint(touch.position);
					Vector2 wp = new Vector2(temp.x,temp.y);
					
					if (collider2D == Physics2D.OverlapPoint(wp)) {
						tapped = true;
						Application.LoadLevel(3);
					}
				}
			}
		}
	}
}
