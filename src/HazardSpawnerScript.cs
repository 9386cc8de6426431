using UnityEngine;

public class HazardSpawnerScript : SpawnScript 
{
	public GameOver gameOverScript;
	
	private GameObject playerGO;

	private int spawnTop;

    public float smallHazardTop = 0.9f, smallHazardMid = 0.83f, smallHazardBot = 0.7f, largeHazardPos = 0.8f, smallPaintHazardMid, smallPaintHazardTop, secondHazardMargin = 2.5f;

	public bool shouldSpawnHazard = true;

	// Use when the game starts, not in the constructor
	protected override void BeginSpawning(GameObject player)
	{
        shouldSpawn = true;
        playerGO = player;
        Invoke("Spawn", Random.Range(spawnMin, spawnMax));
        gameContScript.StartTheGame -= BeginSpawning; //this line unsubscribes to the event so that if played after death does not call BeginSpawning
        gameContScript.PlayerDied += playerDead;
    }

	private void playerDead()
	{
		gameContScript.PlayerDied -= playerDead;
        CancelInvoke("Spawn");
	}

	public void ContinueSpawning() 
	{
		gameContScript.PlayerDied += playerDead;
        Invoke ("Spawn", Random.Range (spawnMin, spawnMax));	
	}

	 protected override void Spawn () 
	{
		//Stop on player death
		if(!gameContScript.playerDead)
		{
			if(shouldSpawnHazard && shouldSpawn)
			{
				//Random choice on how many hazards
				int multiSpawnRoll = Random.Range(0, 100);
				int hazards = 1;

				if(multiSpawnRoll > 70)
				{
					hazards = 2;
					Debug.Log("Spawn an extra hazard");
				}

				for(int t = 0; t < hazards; t++)
				{
					GameObject hazardObj = obj[Random.Range (0, obj.Length)];
					
					//Small hazard
					if(hazardObj.gameObject.name.Contains("Small"))
					{
						Debug.Log(hazardObj.gameObject.name);
						//Position
						Vector3 spawnPos = transform.position;

						//shifts spawn position for second spawn
						if(t >= 1)
						{
							spawnPos.x = spawnPos.x + secondHazardMargin;
						}

						spawnTop = 1;
						if(spawnTop == 0)
						{
							spawnPos.y = smallHazardBot;
						}
						else if(spawnTop == 1)
						{
							spawnPos.y = smallHazardMid;
						
						}
						else
						{
							spawnPos.y = smallHazardTop;
						}
						
						//Z position, for camera depth
						spawnPos.z = -1;
						
						//Spawn and pass GO if it is not oil spawn
						if(!hazardObj.gameObject.name.Contains("Oil"))
						{
							//Spawn
							GameObject hazardInst = (GameObject)Instantiate(hazardObj, spawnPos, Quaternion.identity);
							//Send player GO
							hazardInst.GetComponentInChildren<HazardScript>().SetGameObjects(playerGO,gameContScript, gameOverScript);
						}
						//Oil has no hazard script
						else
						{
							Instantiate(hazardObj, spawnPos, Quaternion.identity);
						}
					}
					//Large Hazard
					else
					{
						//Position
						Vector3 spawnPos = transform.position;
						
						//shifts spawn position for second spawn
						if(t >= 1)
						{
							spawnPos.x = spawnPos.x + secondHazardMargin;
						}

						spawnPos.y = largeHazardPos;
						
						//Z position, for camera depth
						spawnPos.z = -1;
						
						//Spawn and send GO
						if(!hazardObj.gameObject.name.Contains("Paint"))
						{
							GameObject hazardInst = (GameObject)Instantiate(hazardObj, spawnPos, Quaternion.identity);
							hazardInst.GetComponentInChildren<HazardScript>().SetGameObjects(playerGO,gameContScript, gameOverScript);
						}
						//Paint has no hazard script
						else
						{
							Instantiate(hazardObj, spawnPos, Quaternion.identity);
						}
					}
				}
			}
			
			//Keep spawning until dead
			Invoke("Spawn", Random.Range(spawnMin, spawnMax));
		}
	
	}

	private void AllowSpawning()
	{
		shouldSpawnHazard = true;
	}

	//Delays the spawn, called by enemyScript
	public void ReactivateSpawn()
	{
        Invoke("AllowSpawning", 5.0f);
	}

}
