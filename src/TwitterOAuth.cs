using UnityEngine;
using Twitter;

public class TwitterOAuth : MonoBehaviour {
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
