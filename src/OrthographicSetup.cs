/*
 * Makes this camera orthographic with size half the screen height, so one world unit covers one
 * pixel. Integer division drops the half for odd heights.
 */
using UnityEngine;

public class OrthographicSetup : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Debug.LogWarning("Camera set to orthographic and it's size adjusted to closer match pixel usage (FYI this is NOT neccesary for using ScreenPlacement, you can even use a perspective camera).");
        camera.orthographic = true;
        camera.orthographicSize = (Screen.height/2);
	}
}
