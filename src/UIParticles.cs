/*
 * Moves this object's particles onto the UI sorting layer at start.
 */
using UnityEngine;

public class UIParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "UI";
	}
}
