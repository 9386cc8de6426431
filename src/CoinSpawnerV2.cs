using UnityEngine;

public class CoinSpawnerV2 : SpawnScript 
{
	public GameObject gameCont;
	public HUDScript hudCam;
	public GameObject[] patterns;
	public int minCoin;
	public int maxCoin;
	public int testPattern;
	public bool testingPatterns;

    public float coinYPos, coinPatternYPos;

	GameObject playerGO;
	private bool shouldSpawnCoins = true;

	// Use when the game starts, not in the constructor
	protected override void BeginSpawning(GameObject player)
	{
        Debug.Log("Called BeginSpawning Coins");
        shouldSpawn = true;
		playerGO = player;
		Invoke ("Spawn", Random.Range (spawnMin, spawnMax));
		gameContScript.StartTheGame -= BeginSpawning; //this line unsubscribes to the event so that if played after death does not call BeginSpawning
		gameContScript.PlayerDied += playerDead; //on player death stop spawning coins
	}
		//Used when player wins on endless to keep spawning again.
		public void ContinueSpawning()
		{
        	gameContScript.PlayerDied += playerDead;
        	Invoke ("Spawn", Random.Range (spawnMin, spawnMax));
    	}

	private void playerDead()
	{
		gameContScript.PlayerDied -= playerDead;
		CancelInvoke ("Spawn");
	}

	 protected override void Spawn () 
	{
		if (!gameContScript.playerDead)
		{
            Debug.Log("Coin Spawn Called");
            if (shouldSpawnCoins && shouldSpawn)
            {
                //Random choice between coins in a line or a pattern
                int isPattern = Random.Range(0, 100);
                //Try for a line of coins
                if (isPattern <= 66)
                {
                    //Random amount of coins
                    int coins = Random.Range(minCoin, maxCoin);
                    //Call functoin
                    SpawnCoinsStraight(coins);
                }
                else
                {
                    SpawnCoinsPattern();
                }
            }
            Invoke("Spawn", Random.Range(spawnMin, spawnMax));
		}
	}

	public void SpawnCoinsStraight(int coins)
	{
		Vector3 spawnPos = transform.position;
		spawnPos.y = coinYPos;

		for(int i = 0; i < coins; i++)
		{
			//Random type of coin
            GameObject coin = obj[Random.Range(0, obj.Length)];
			//Spawn
			GameObject coinObj = (GameObject)Instantiate(coin, spawnPos, Quaternion.identity);
			//Pass gameobjects
			coinObj.GetComponentInChildren<CoinScript>().setGameObjects(playerGO, gameCont);
            coinObj.GetComponentInChildren<CoinScript>().setHud(hudCam);
            spawnPos.x = spawnPos.x + 0.3f;
		}
	}

	public void SpawnCoinsPattern ()
	{
		//Position first
		Vector3 spawnPos = transform.position;
        spawnPos.y = coinPatternYPos;
		
		//Pattern depends on patterns numbers given
		int pattern = Random.Range(0, patterns.Length);

		//For testing
		if(testingPatterns)
		{
			pattern = testPattern;
		}

        //Top right
		if(pattern == 0)
		{
            spawnPos.y = coinPatternYPos + 0.2f;
		}
		//Bottom
		else if(pattern == 1)
		{
            spawnPos.y = coinPatternYPos - 1.0f;
        }
        // Middle
		else if(pattern == 2)
		{
            spawnPos.y = coinPatternYPos - 0.5f;
        }
        // T
        else if (pattern == 3)
        {
            spawnPos.y = coinPatternYPos + 0.3f;
        }
        
		
		//Spawn
		GameObject patternInstance = (GameObject)Instantiate(patterns[pattern], spawnPos, Quaternion.identity);
		
		//Set Game Object
		foreach (Transform child in patternInstance.transform)
		{
			foreach (Transform child2 in child.transform)
			{
				child2.gameObject.GetComponent<CoinScript>().setGameObjects(playerGO, gameCont);
                child2.GetComponentInChildren<CoinScript>().setHud(hudCam);
			}
		}		

	}

	public void AllowCoins()
	{
		shouldSpawnCoins = true;
	}

}
