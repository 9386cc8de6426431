using UnityEngine;

public class TitleScreenMove : MonoBehaviour {
	
	private StartGameButton startButton;
	private bool startMove = false;

	// Use this for initialization
	void Start () {
		
		if(GameSettings.rollon){ // next time around
			CleanUp();
		}
		else {
			// Get StartButton and listen
			startButton = GameObject.FindGameObjectWithTag("Start").GetComponent<StartGameButton>();
			startButton.StartTapped += MoveOffScreen;
		}
	}
	
	void MoveOffScreen() {
		startButton.StartTapped -= MoveOffScreen;
		startMove = true;
		Invoke("CleanUp", 2f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(startMove) {
			if(gameObject.name == "title") { // title moves up, the rest moves down
				Vector3 temp = transform.position;
				temp.y += 0.02f;
				transform.position = temp;
			}
			else {
				Vector3 temp = transform.position;
				temp.y -= 0.02f;
				transform.position = temp;
			}
		}
	}
	
	void CleanUp() {
		Destroy(gameObject);
	}
}
