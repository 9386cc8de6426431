using UnityEngine;

public class EnemySpawner : SpawnScript 
{
	private int spawnTop;
	private Transform playerTransform; 	// Keep track of where the player is
	private bool followPlayer; // to stop the enemy follow the plrayer when injured
	private GameObject playerGO;
	public GameOver gameOver;
    public HUDScript hud;
    public float enemyTop = 0.95f, enemyMid = 0.77f, enemyBot = 0.59f;
    public HazardSpawnerScript hazardSpawner;
    public CopWarning copwarn;

	// Use when the game starts, not in the constructor
	protected override void BeginSpawning(GameObject player)
	{
        Debug.Log("Called enemy spawner");
        shouldSpawn = true;
		playerGO = player;
		playerTransform = playerGO.transform; //Get the player transform
		followPlayer = true;
		Invoke ("Spawn", Random.Range (spawnMin, spawnMax));
		gameContScript.StartTheGame -= BeginSpawning;  //this line unsubscribes to the event so that if played after death does not call BeginSpawning
		gameContScript.PlayerDied += playerDead;
	}

	private void playerDead()
	{
		gameContScript.PlayerDied -= playerDead;
        CancelInvoke("Spawn");
	}

	//Used by enemy script to cancel and restart the spawn
	public void CancelEnemy()
	{
		CancelInvoke ("Spawn");
		Invoke("Spawn", Random.Range(spawnMin, spawnMax));
	}

    //Called by the game controller to continue spawning after a win in endless.
    public void ContinueSpawning()
    {
        gameContScript.PlayerDied += playerDead;
        Invoke("Spawn", Random.Range(spawnMin, spawnMax));
    }
		
	void Update()
	{
		//Keep up with the player
		if(followPlayer)
		{
			Vector3 spawnPos = transform.position;
			spawnPos.x = playerTransform.position.x - 1.5f;
			transform.position = spawnPos;	
		}

	}

	 protected override void Spawn () 
	{
		//Stop on player death
		if(!gameContScript.playerDead)
		{
			copwarn.StartWarning();
			Invoke ("SpawnEnemy", 1.0f);
			Invoke ("Spawn", Random.Range(spawnMin, spawnMax));
		}
	}

	private void SpawnEnemy()
	{
        if (shouldSpawn)
        {
            //Chose random cop
            GameObject copObj = obj[Random.Range(0, obj.Length)];

            Debug.Log(copObj.gameObject.name);
            //Position
            Vector3 spawnPos = transform.position;

            spawnTop = 0;
            if (spawnTop == 0)
            {
                spawnPos.y = enemyBot;
                foreach (Transform child in copObj.transform)
                {
                    child.renderer.sortingLayerName = "EnemyBot";
                }
            }
            else if (spawnTop == 1)
            {
                spawnPos.y = enemyMid;
                foreach (Transform child in copObj.transform)
                {
                    child.renderer.sortingLayerName = "EnemyMid";
                }
            }
            else
            {
                spawnPos.y = enemyTop;
                foreach (Transform child in copObj.transform)
                {
                    child.renderer.sortingLayerName = "EnemyTop";
                }
            }

            //Z position, for camera depth
            spawnPos.z = -1;

            //Spawn
            GameObject copGO = (GameObject)Instantiate(copObj, spawnPos, Quaternion.identity);
            //Send player GO
            EnemySpawner enemSpawner = this.GetComponent<EnemySpawner>();

            copGO.GetComponentInChildren<EnemyScript>().SetGameObjects(playerGO, gameContScript, gameOver, hud, hazardSpawner, enemSpawner);
        }
		
	}
}
