/*
 * Hides this prompt until the start button fires, then shows it, and destroys it when the game
 * starts; when GameSettings.rollon is set it destroys itself at once.
 */
using UnityEngine;

public class SelectASkater : MonoBehaviour {
	
	private StartGameButton startButton;
	private GameController gameCont;	
	
	void Start() {
		
		if(GameSettings.rollon) {
			Destroy(gameObject);
		}
		else {
			// Get Start Button
			startButton = GameObject.FindGameObjectWithTag("Start").GetComponent<StartGameButton>();
			startButton.StartTapped += ShowSelf;
			
			// set inactive
			renderer.enabled = false;
			
			gameCont = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
			gameCont.StartTheGame += CleanUp;
		}
	}
	
	void ShowSelf() {
		startButton.StartTapped -= ShowSelf;
		renderer.enabled = true;
	}
	
	/// <summary>
	/// Unsubscribes before destroying, so the controller's event keeps no handler on a destroyed
	/// object.
	/// </summary>
	void CleanUp(GameObject player) {
		gameCont.StartTheGame -= CleanUp;
		Destroy(gameObject);
	}
		
}
