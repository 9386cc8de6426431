/*
 * Assigns bgMusic to this object's audio source and starts playing it.
 */
using UnityEngine;

public class LoadAndPlayBGMusic : MonoBehaviour {
	public AudioClip bgMusic;
	
	void Start () {
		audio.clip = bgMusic;
		audio.Play();
	}
}
