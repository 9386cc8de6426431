/*
 * Hands the GameController set in the Inspector to the BackgroundMovement on this object at start.
 */
using UnityEngine;

public class GrassGetGameCont : MonoBehaviour {
	
	public GameController gameCont;

	// Use this for initialization
	void Start () {
		GetComponent<BackgroundMovement>().setGameController(gameCont);
	
	}
}
