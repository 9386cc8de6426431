using UnityEngine;

public class PowerUpSpawnScript : SpawnScript 
{
	public float minSpawnPos, maxSpawnPos;
	public HUDScript hud;

	//Extra call that is used by the game controller
	public void ContinueSpawning() 
	{
		shouldSpawn = true;
		Invoke ("Spawn", Random.Range (spawnMin, spawnMax));	
	}

	 protected override void Spawn () 
	{
		//Stop on player death
		if(!gameContScript.playerDead)
		{
			//Position
			Vector3 spawnPos = transform.position;
			
			float spawnTop = Random.Range (minSpawnPos, maxSpawnPos);
			spawnPos.y = spawnTop;
			
			//Z position, for camera depth
			spawnPos.z = -1;
			
			//Spawn
			if(shouldSpawn)
			{
				GameObject powerUp = (GameObject)Instantiate(obj[Random.Range (0, obj.Length)], spawnPos, Quaternion.identity);
				//Send HUD
				powerUp.GetComponentInChildren<PowerUpScript>().setHUD(hud);
			}

			//Keep spawning until dead
			Invoke("Spawn", Random.Range(spawnMin, spawnMax));
		}
	
	}
}
