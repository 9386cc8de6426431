/*
 * Starts hidden at volume 0.4. StartWarning shows the sprite, plays the siren once and hides the
 * sprite a second later.
 */
using UnityEngine;

public class CopWarning : MonoBehaviour {
	
	public AudioClip siren;
	
	void Start () {
		audio.volume = 0.4f;
		StopWarning ();
	}
	
	public void StartWarning(){
		renderer.enabled = true;
		audio.PlayOneShot(siren);
		Invoke("StopWarning",1f);
	}
	
	public void StopWarning(){
		renderer.enabled = false;
	}
}
