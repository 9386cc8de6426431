/*
 * Places a transform at one of the nine screen anchors (corners, edge middles, centre), moved
 * inward from the anchor's edges by a pixel offset, at the transform's own depth before the camera.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
	
	public static void ScreenPlacement(this Transform transform, ScreenPosition position, Vector2 pixelOffset) {
		transform.ScreenPlacement(position, pixelOffset, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform transform, ScreenPosition position, Vector2 pixelOffset, Camera camera) {
		int column = (int)position % 3; // left, middle, right
		int row = (int)position / 3; // upper, middle, lower
		float x = Screen.width / 2f + pixelOffset.x;
		if(column == 0) {
			x = pixelOffset.x;
		} else if(column == 2) {
			x = Screen.width - pixelOffset.x;
		}
		float y = Screen.height / 2f + pixelOffset.y;
		if(row == 0) {
			y = Screen.height - pixelOffset.y;
		} else if(row == 2) {
			y = pixelOffset.y;
		}
		float depth = transform.position.z - camera.transform.position.z;
		transform.position = camera.ScreenToWorldPoint(new Vector3(x, y, depth));
	}
}
