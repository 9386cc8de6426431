/*
 * Loads the scene with build index scene after time seconds.
 */
using UnityEngine;

public class CountdownToNextScene : MonoBehaviour {
	
	public float time;
	public int scene;
	// Use this for initialization
	void Start () {
		Invoke("nextScene", time);
	}
	
	void nextScene(){
		Application.LoadLevel(scene);
	}
}
