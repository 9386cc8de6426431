/*
 * Re-runs the transform's ScreenPlacement extension with position and pixelOffset every frame.
 */
using UnityEngine;

public class ScreenPlacement : MonoBehaviour {
    
    public ScreenPosition position;
    public Vector2 pixelOffset;

	// Update is called once per frame
	void Update () {
        transform.ScreenPlacement(position, pixelOffset);
	}
}
