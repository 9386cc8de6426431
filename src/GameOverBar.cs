/*
 * On OS X only, sets the banner's horizontal scale to 1 and keeps its other axes.
 */
using UnityEngine;

public class GameOverBar : MonoBehaviour {
	//class for game over banner, sets its width when running on OS X.
	
	void Start () {
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer){
			Vector3 scale = transform.localScale;
			scale.x = 1f;
			transform.localScale = scale;
		}
	}
}
