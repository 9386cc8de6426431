/*
 * Clicking this object's collider loads scene index 2.
 */
using UnityEngine;

public class CreditsBack : MonoBehaviour {
	
	void OnMouseDown() {
		Application.LoadLevel(2);
	}
}
