/*
 * Waits for the controller's game-start event, unsubscribes, then enables its renderer; on the
 * macOS player or editor it first sets its x scale to 10.
 */
using UnityEngine;

public class ShowOnGameStart : MonoBehaviour {
	
	public GameController gameCont;

	// Use this for initialization
	void Awake () {
		
		gameCont.StartTheGame += ShowSelf;
	}
	
	void ShowSelf(GameObject player) {
		
		gameCont.StartTheGame -= ShowSelf;
		
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
			Vector3 temp = transform.localScale;
			temp.x = 10.0f;
			transform.localScale = temp;
		}
		
		renderer.enabled = true;
	}
}
