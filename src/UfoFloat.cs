/*
 * Bobs the object vertically between 0.2 below and 0.5 above its starting height, moving 0.01
 * units every frame and starting upward.
 */
using UnityEngine;

public class UfoFloat : MonoBehaviour {
	
	bool upOrDown = false;
	float min;
	float max;
	
	// Use this for initialization
	void Start () {
		min = transform.position.y - 0.2f;
		max = transform.position.y + 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 temp = transform.position;
		// The direction flips only after a bound is passed, so the object overshoots by up to one
		// step.
		if(temp.y > max){
			upOrDown = true;
		}else if(temp.y < min){
			upOrDown = false;
		}
			
		if(upOrDown){
			temp.y = temp.y - 0.01f;
		}else{
			temp.y = temp.y + 0.01f;
		}
		
		transform.position = temp;
	}
}
