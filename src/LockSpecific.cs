/*
 * Starts hidden, and ShowSelf and HideSelf toggle both the object and its renderer. When
 * iphone5Aspect is set, SetPos copies the two multipliers into the attached UILayoutHelper.
 */
using UnityEngine;

public class LockSpecific : MonoBehaviour {
	public bool iphone5Aspect;
	private UILayoutHelper uilayout;
	public float iphone5Xmult;
	public float iphone5Ymult;
	// Use this for initialization
	void Start () {
		HideSelf();
	}
	
	public void SetPos(){
		if(iphone5Aspect){
			uilayout = GetComponent<UILayoutHelper>();
			uilayout.xMultiplier = iphone5Xmult;
			uilayout.yMultiplier = iphone5Ymult;
		}
	}
	
	public void ShowSelf(){
		gameObject.SetActive (true);
		renderer.enabled = true;
	}
	
	public void HideSelf(){
		renderer.enabled = false;
		gameObject.SetActive (false);
	}
}
