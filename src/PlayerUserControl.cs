/*
 * Collects jump and toss button presses each frame and passes them, with the controller's current
 * speed, to PlayerController.Move, then clears the flags so each press acts once. The sprite stays
 * hidden for two seconds after Awake.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
public class PlayerUserControl : MonoBehaviour {
	private PlayerController character;
	public bool jump;
	public bool throwDone;
	private GameController gameCont;

	private void Awake() {
		character = GetComponent<PlayerController>();
		gameCont = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		renderer.enabled = false;
		Invoke ("ShowSprite", 2f);
	}

	void ShowSprite() {
		renderer.enabled = true;
	}	

	private void Update() {
		if (Input.GetButtonDown("Jump")) {
			jump = true;
		}

		if (Input.GetButtonDown("Toss")) {
			throwDone = true;
		}

		float gameSpeed = gameCont.getSpeed();
		character.Move(jump, throwDone, gameSpeed);
		jump = false;
		throwDone = false;
	}

}
