/*
 * Switches this audio source between full volume and 0.3.
 */
using UnityEngine;

public class LowerVolumeOnPause : MonoBehaviour {
		
	void Start () {
		audio.volume = 1f;
	}
	
	public void LowerVolume(){
		audio.volume = 0.3f;
	}
	
	public void RaiseVolume(){
		audio.volume = 1f;
	}
}
