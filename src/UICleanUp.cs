using UnityEngine;

public class UICleanUp : MonoBehaviour {
	
	public float displayTime = 2.0f ; // how long to display before cleaning up

	// Use this for initialization
	void Start () {
		Invoke ("CleanUp", displayTime);
	}
	
	public void Destroy() {
		CancelInvoke("CleanUp");
		Destroy(gameObject);
	}
	
	void CleanUp() {
		Destroy(gameObject);	
	}
}
