/*
 * A donut power-up: when the player runs into it, one more of its donut is in hand. A special donut
 * of a higher type than the current one becomes the one thrown next.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {
	
	public string donutName; // Glazed, GooeyButter, FatElvis or RainbowPony
	private HUDScript hud;
	
	public void setHUD(HUDScript hudCam) {
		hud = hudCam;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player") {
			int type = 0;
			if(donutName == "GooeyButter") {
				DonutManager.gooey++;
				type = 1;
			} else if(donutName == "FatElvis") {
				DonutManager.elvis++;
				type = 2;
			} else if(donutName == "RainbowPony") {
				DonutManager.rainbow++;
				type = 3;
			} else {
				DonutManager.glazed++;
			}
			
			if(type > DonutManager.donutType) {
				DonutManager.donutType = type;
				DonutManager.specialDonut = true;
				PlayerController player = other.GetComponent<PlayerController>();
				if(type == 3) {
					player.currentDonut = player.RainbowPony;
				} else if(type == 2) {
					player.currentDonut = player.FatElvis;
				} else {
					player.currentDonut = player.GooeyButter;
				}
				player.donutUI.CurrentDonut(donutName);
			}
			
			hud.displayMessage(donutName);
			Destroy(gameObject);
		}
	}
}
