/*
 * Draws a horizontally centered 60-by-30 Start button that loads scene index 2.
 */
using UnityEngine;

public class StartScript : MonoBehaviour {

	public GUIStyle customText;
	
	void OnGUI () {
		
		if(GUI.Button(new Rect(Screen.width / 2 - (60 / 2),Screen.height / 2, 60, 30), "Start"))
			Application.LoadLevel(2);
	}
}
