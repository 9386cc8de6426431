/*
 * Plays the leave animation and slides the parent transform right by 0.05 units per frame, so the
 * speed depends on frame rate.
 */
using UnityEngine;

public class CoreySkateBy : MonoBehaviour {
	Animator anim;
	
	public Transform parent;//This controls the movement, his movement is found on the parent
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>(); //controls leave movement animation
		anim.SetBool("Leave", true);
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = parent.position;
		pos.x += 0.05f;
		parent.position = pos;
	}
}
