/*
 * Draws a fixed 150×20 pixel button at (10, 10) with a custom style.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour 
{
	public GUIStyle customButton;
	
	void OnGUI() 
	{
		GUI.Button(new Rect(10, 10, 150, 20), "I am a Custom Button", customButton);
	}
}
