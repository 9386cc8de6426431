/*
 * Plays the coin clip at the HUD's coin pitch, at most once per 0.1 seconds; any clip name other
 * than "coin" is ignored.
 */
using UnityEngine;

public class GameContPlaySound : MonoBehaviour {
	
	public AudioClip coinClip;
	public HUDScript hud;
	
	private float coinTime = 0;
	private bool delayCoinPlay = false;
	
	
	void Awake() {
		audio.volume = 0.5f;
	}
	
	void Update() {
		if(delayCoinPlay) {
			coinTime -= Time.deltaTime;
			if(coinTime <= 0) {
				delayCoinPlay = false;
			}
		}
	}
	
	public void playSound(string clip) {
		// Calls made while the 0.1-second window is open are dropped, not queued.
		if(!delayCoinPlay && clip == "coin") {
			audio.pitch = hud.coinPitch;
			audio.PlayOneShot(coinClip, 0.5f);
			coinTime = 0.1f;
			delayCoinPlay = true;
		}
	}
}
