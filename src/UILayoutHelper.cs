using UnityEngine;

public class UILayoutHelper : MonoBehaviour {
	
	public Camera hudCam;
	
	public float xMultiplier;
	public float yMultiplier;
	
	// Use this for initialization
	void Start () {
		
		Vector2 temp = hudCam.ViewportToWorldPoint(new Vector2(xMultiplier, yMultiplier)); // convert to world
		transform.localPosition = temp; // set
	}
	
	public void showSelf() {
		renderer.enabled = true;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
