/*
 * Shows the current donut's sprite.
 */
using UnityEngine;

public class DonutUI : MonoBehaviour {
	
	public Sprite Glazed;
	public Sprite GooeyButter;
	public Sprite FatElvis;
	public Sprite RainbowPony;
	
	/// <summary>
	/// Any other name, including null, falls back to Glazed. The sprite is set on this object's own
	/// SpriteRenderer, which must be present.
	/// </summary>
	public void CurrentDonut(string donutName) {
		Sprite donut = Glazed;
		if(donutName == "GooeyButter") {
			donut = GooeyButter;
		} else if(donutName == "FatElvis") {
			donut = FatElvis;
		} else if(donutName == "RainbowPony") {
			donut = RainbowPony;
		}
		GetComponent<SpriteRenderer>().sprite = donut;
	}
}
