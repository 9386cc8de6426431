using UnityEngine;

public class ToggleImage : MonoBehaviour {
	
	public Sprite startSprite;
	public Sprite tappedSprite;
	private bool defaultImage = true;
	
	void Start() {
		GetComponent<SpriteRenderer>().sprite = startSprite; // set to default sprite	
	}
	
	// Update is called once per frame
	void Update () {
	
		int i = 0;
		// Track fingers if greater than 0
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				i++;
				
				// convert touch pos to world space
				Vector3 temp = Camera.main.ScreenToWorldPoint(touch.position);
				Vector2 wp = new Vector2(temp.x, temp.y);
				
				if (collider2D == Physics2D.OverlapPoint(wp) && defaultImage) {
					GetComponent<SpriteRenderer>().sprite = tappedSprite;
					defaultImage = false;
				}			
			}
		}
		
		// if no touches, return image to original
		if(i == 0 && !defaultImage) {
			GetComponent<SpriteRenderer>().sprite = startSprite;
			defaultImage = true;
		}
		
	}
}
