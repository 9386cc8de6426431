using UnityEngine;

public class TintBG : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
	}
	

}
