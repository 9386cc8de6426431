/*
 * Places coins ahead of the player in a three-lane runner, using rightward raycasts to choose
 * between straight coin rows and coin pattern prefabs. After BeginSpawning, Spawn reschedules
 * itself at random intervals. On each tick it checks the top, mid and bottom ray heights for
 * obstacles: an obstacle whose parent name contains "Large" gets a pattern at the hit point, and
 * anything else gets a straight row. SpawnCoinsStraight can instead switch into streaming, where
 * Update lays one coin every streamSpeed seconds and weaves between lanes around obstacles. During
 * a stream shouldSpawnCoins stays false until AllowCoins ends the stream ten seconds later.
 */
using UnityEngine;

public class CoinSpawnerScript : SpawnScript 
{
	/// <summary>
	/// Seconds between coins while streaming: each coin sets spawning, and SpawningCoolDown clears
	/// it after this delay, so 0.2 gives about five coins a second.
	/// </summary>
	public float streamSpeed = 0.2f;
	public GameObject gameCont;
	public HUDScript hudCam;
	public GameObject[] patterns;
	/// <summary>
	/// Percent chance that a straight row becomes a stream instead; it is compared against
	/// Random.Range(0, 100), which yields 0 to 99, so 0 never streams and 100 or more always does.
	/// </summary>
	public int streamChance;
	/// <summary>
	/// Bounds for the row length passed to Random.Range(int, int), so maxCoin itself is never
	/// drawn: minCoin 3 and maxCoin 6 give rows of 3, 4 or 5 coins.
	/// </summary>
	public int minCoin;
	public int maxCoin;
	/// <summary>
	/// Seconds that a stream stops laying single coins after it places a pattern, until
	/// PatternSpawn clears patternStream.
	/// </summary>
	public float patternSpawnCD = 1f;
	/// <summary>
	/// Cleared when a stream starts and restored by AllowCoins ten seconds later; while it is
	/// false, Spawn places no rows or patterns.
	/// </summary>
	public bool shouldSpawnCoins = true;
	/// <summary>
	/// Heights of single coins and straight-row coins for each lane, kept separate from the ray
	/// heights topPos, midPos and botPos below.
	/// </summary>
	public float coinSpawnTop = 1.08f;
	public float coinSpawnMid = 0.91f;
	public float coinSpawnBot = 0.75f;
	/// <summary>
	/// Pattern heights for each lane, used only when a pattern is placed during a stream; otherwise
	/// patterns sit at coinSpawnMid.
	/// </summary>
	public float patternSpawnTop = 0.81f;
	public float patternSpawnMid = 0.64f;
	public float patternSpawnBot = 0.49f;
    /// <summary>
    /// World y of the three rays that look for obstacles ahead of the spawner.
    /// </summary>
    public float topPos, midPos, botPos;

    /// <summary>
    /// Coin prefab, taken from obj[0] when spawning begins; it stays null until then, so the spawn
    /// methods need BeginSpawning to have run first.
    /// </summary>
    GameObject coin;
	GameObject playerGO;
    Vector3 topPosVec3, midPosVec3, botPosVec3;
    /// <summary>
    /// Rays only hit colliders on layer 11.
    /// </summary>
    int layerMask = 1 << 11;
    /// <summary>
    /// Reach of the stream ray in world units; Spawn uses a fixed 3 instead.
    /// </summary>
    float streamRayLength = 1;
	/// <summary>
	/// streaming marks an active stream, spawning blocks Update until the streamSpeed cooldown
	/// ends, and patternStream stops single coins while a stream pattern cools down.
	/// </summary>
	private bool streaming, spawning, patternStream;
	/// <summary>
	/// newLane is the current stream lane (0 top, 1 mid, 2 bottom) and wasLane the lane it came
	/// from, which decides which way the weave goes from the middle.
	/// </summary>
	private int newLane, wasLane;

	// Use when the game starts, not in the constructor
	protected override void BeginSpawning(GameObject player)
	{
        // Reached through the StartTheGame subscription made in SpawnScript.Awake. Unlike the base
        // version, it does not call Spawn at once but after a random delay between spawnMin and
        // spawnMax, and it does not subscribe to PlayerDied.
        Debug.Log("Called BeginSpawning Coins");
        // Only the first prefab in obj is used for coins, so obj needs at least one entry.
        coin = obj[0];
		shouldSpawn = true;
		playerGO = player;
		Invoke ("Spawn", Random.Range (spawnMin, spawnMax));
		gameContScript.StartTheGame -= BeginSpawning; //this line unsubscribes to the event so that if played after death does not call BeginSpawning
	}

	/// <summary>
	/// Runs the stream: at most once every streamSpeed seconds it raycasts the current lane, reacts
	/// to what the ray hits, then drops one coin.
	/// </summary>
	void Update () 
	{
		//Spawning the coins if on the move
		if(streaming && !spawning)
		{
            // The three ray origins share the spawner's x and z and take their heights from
            // topPos, midPos and botPos.
            topPosVec3 = transform.position;
            midPosVec3 = transform.position;
            botPosVec3 = transform.position;
            topPosVec3.y = topPos;
            midPosVec3.y = midPos;
            botPosVec3.y = botPos;

            // the lanes that are spawning do not match up to the world space that's why the logic is confusing
            // neu lanes are 0,1,2, therefore the lane with a 0 value uses the top world space position
            if (newLane == 0)
            {
                RaycastHit2D hit = Physics2D.Raycast(topPosVec3, Vector2.right, streamRayLength, layerMask);
                Vector3 spawnPos = transform.position;
                spawnPos.x = transform.position.x + streamRayLength;

                // If it hits a collider
                if (hit)
                {
                    spawnPos.y = topPosVec3.y;
                    Debug.DrawLine(topPosVec3, spawnPos, Color.red);
                    // The name comes from the collider's parent, so each collider on layer 11
                    // needs a parent object, or this line throws a NullReferenceException.
                    string name = hit.collider.gameObject.transform.parent.name;

                    // Begin Pattern spawn.
                    if (name.Contains("Large"))
                    {
                        // While patternStream is set, a large obstacle that the ray keeps hitting
                        // on later ticks places no further pattern until patternSpawnCD has
                        // passed.
                        if (!patternStream)
                        {
                            SpawnCoinsPattern(hit.point);

                            patternStream = true;
                            Invoke("PatternSpawn", patternSpawnCD);
                        }
                    }
                    else
                    {
                        // Change lane because no large is in the current one.
                        if (newLane == 0)
                        {
                            // In this branch newLane is 0, so a small obstacle in the top lane
                            // moves the stream to the middle. The same weave repeats under each
                            // lane: 2 goes to 1, and 1 goes to 0 if it came from 2 and otherwise
                            // to 2, so repeated hits give 0, 1, 2, 1, 0.
                            newLane = 1;
                            wasLane = 0;
                        }
                        else if (newLane == 1)
                        {
                            if (wasLane == 2)
                            {
                                newLane = 0;
                                wasLane = 1;
                            }
                            else
                            {
                                newLane = 2;
                                wasLane = 1;
                            }
                        }
                        else if (newLane == 2)
                        {
                            newLane = 1;
                            wasLane = 2;
                        }
                    }
                }
            }
            // neu lanes are 0,1,2, therefore the lane with a 1 value uses the mid world space position
            else if (newLane == 1)
            {
                RaycastHit2D hit = Physics2D.Raycast(midPosVec3, Vector2.right, streamRayLength, layerMask);
                Vector3 spawnPos = transform.position;
                spawnPos.x = transform.position.x + streamRayLength;

                // If it hits a collider
                if (hit)
                {
                    spawnPos.y = midPosVec3.y;
                    Debug.DrawLine(midPosVec3, spawnPos, Color.red);
                    string name = hit.collider.gameObject.transform.parent.name;

                    // Begin Pattern spawn.
                    if (name.Contains("Large"))
                    {
                        if (!patternStream)
                        {
                            SpawnCoinsPattern(hit.point);

                            patternStream = true;
                            Invoke("PatternSpawn", patternSpawnCD);
                        }
                    }
                    else
                    {
                        // Change lane because no large is in the current one.
                        if (newLane == 0)
                        {
                            newLane = 1;
                            wasLane = 0;
                        }
                        else if (newLane == 1)
                        {
                            // Here only the newLane == 1 case can run, so a small mid-lane
                            // obstacle sends the stream to whichever outer lane it did not come
                            // from.
                            if (wasLane == 2)
                            {
                                newLane = 0;
                                wasLane = 1;
                            }
                            else
                            {
                                newLane = 2;
                                wasLane = 1;
                            }
                        }
                        else if (newLane == 2)
                        {
                            newLane = 1;
                            wasLane = 2;
                        }
                    }
                }
            }
            else if (newLane == 2)
            {
                RaycastHit2D hit = Physics2D.Raycast(botPosVec3, Vector2.right, streamRayLength, layerMask);
                Vector3 spawnPos = transform.position;
                spawnPos.x = transform.position.x + streamRayLength;

                // If it hits a collider
                if (hit)
                {
                    spawnPos.y = botPosVec3.y;
                    Debug.DrawLine(botPosVec3, spawnPos, Color.red);
                    string name = hit.collider.gameObject.transform.parent.name;

                    // Begin Pattern spawn.
                    if (name.Contains("Large"))
                    {
                        if (!patternStream)
                        {
                            SpawnCoinsPattern(hit.point);

                            patternStream = true;
                            Invoke("PatternSpawn", patternSpawnCD);
                        }
                    }
                    else
                    {
                        // Change lane because no large is in the current one.
                        if (newLane == 0)
                        {
                            newLane = 1;
                            wasLane = 0;
                        }
                        else if (newLane == 1)
                        {
                            if (wasLane == 2)
                            {
                                newLane = 0;
                                wasLane = 1;
                            }
                            else
                            {
                                newLane = 2;
                                wasLane = 1;
                            }
                        }
                        else if (newLane == 2)
                        {
                            // Here only the newLane == 2 case runs: a small bottom-lane obstacle
                            // moves the stream back to the middle with wasLane 2, so the next
                            // switch from the middle goes to the top.
                            newLane = 1;
                            wasLane = 2;
                        }
                    }
                }
            }

			// Spawn the coin, but not when coin stream spawning patterns
			if(!patternStream)
			{
                // This runs after any lane change above, so the coin lands in the lane that was
                // just chosen.
                SpawnCoin(newLane);
			}

			// spawning blocks this whole block until SpawningCoolDown clears it streamSpeed
			// seconds later, even when no coin was placed on this tick.
			spawning = true;
			Invoke ("SpawningCoolDown", streamSpeed);
		}
	}

	 /// <summary>
	 /// Each tick picks one placement from the first ray that hits, checked in the order top, mid,
	 /// bottom, then schedules the next tick unless the player is dead.
	 /// </summary>
	 protected override void Spawn () 
	{
        Debug.Log("Coin Spawn Called");
		if (shouldSpawnCoins && shouldSpawn) 
		{
			//Random amount of coins
			int coins = Random.Range(minCoin, maxCoin); 

			//Straight Coins line and patterns
			//Positions
            topPosVec3 = transform.position;
            midPosVec3 = transform.position;
            botPosVec3 = transform.position;
            topPosVec3.y = topPos;
            midPosVec3.y = midPos;
            botPosVec3.y = botPos;

            // All three rays reach 3 units ahead, further than the 1-unit stream ray, and only the
            // first hit in the if-chain below is acted on, even if several lanes are blocked.
            RaycastHit2D hit = Physics2D.Raycast(topPosVec3, Vector2.right, 3, layerMask);
            RaycastHit2D hit2 = Physics2D.Raycast(midPosVec3, Vector2.right, 3, layerMask);
            RaycastHit2D hit3 = Physics2D.Raycast(botPosVec3, Vector2.right, 3, layerMask);
            Vector3 spawnPos = transform.position;
            spawnPos.x = transform.position.x + 3;
            // If it hits something...
            if (hit)
            {
                spawnPos.y = topPosVec3.y;
                Debug.DrawLine(topPosVec3, spawnPos, Color.red);
                string name = hit.collider.gameObject.transform.parent.name;
                // Pattern spawn.
                if (name.Contains("Large"))
                {
                    SpawnCoinsPattern(hit.point);
                }
                else 
                {
                    // Choose lane
                    int lane = 1;
                    // lane is fixed at 1, so a small obstacle in the top lane always gets a
                    // straight row in the mid lane, starting 0.5 before the hit point.
                    if (lane == 0)
                    {
                        SpawnCoinsStraight(coins, "bottom", hit.point);
                    }
                    else if (lane == 1)
                    {
                        SpawnCoinsStraight(coins, "mid", hit.point);
                    }
                }
            }
            else if (hit2)
            {
                spawnPos.y = midPosVec3.y;
                Debug.DrawLine(midPosVec3, spawnPos, Color.red);
                string name = hit2.collider.gameObject.transform.parent.name;
                // Pattern spawn.
                if (name.Contains("Large"))
                {
                    SpawnCoinsPattern(hit2.point);
                }
                else 
                {
                    // Choose lane
                    int lane = 0;
                    // lane is fixed at 0, so a small obstacle in the middle lane always gets a row
                    // in the top lane.
                    if (lane == 0)
                    {
                        SpawnCoinsStraight(coins, "top", hit2.point);
                    }
                    else if (lane == 1)
                    {
                        SpawnCoinsStraight(coins, "bottom", hit2.point);
                    }
                }
            }
            else if (hit3)
            {
                spawnPos.y = botPosVec3.y;
                Debug.DrawLine(botPosVec3, spawnPos, Color.red);
                string name = hit3.collider.gameObject.transform.parent.name;
                // Pattern spawn.
                if (name.Contains("Large"))
                {
                    SpawnCoinsPattern(hit3.point);
                }
                else
                {
                    // Choose lane
                    int lane = Random.Range(0, 2); // the two upper lanes will be avaliable.
                    // Random.Range(0, 2) gives 0 or 1, so a small bottom-lane obstacle puts the
                    // row in the top or mid lane with equal odds.
                    if (lane == 0)
                    {
                        SpawnCoinsStraight(coins, "top", hit3.point);
                    }
                    else if (lane == 1)
                    {
                        SpawnCoinsStraight(coins, "mid", hit3.point);
                    }
                }
            }
            else
            {
                // No lane has an obstacle: the rays are drawn in white for the Scene view, and the
                // row goes to one of the three lanes, measured from the spawner's own x because
                // there is no hit point.
                spawnPos.y = topPosVec3.y;
                Debug.DrawLine(topPosVec3, spawnPos, Color.white);
                spawnPos.y = midPosVec3.y;
                Debug.DrawLine(midPosVec3, spawnPos, Color.white);
                spawnPos.y = botPosVec3.y;
                Debug.DrawLine(botPosVec3, spawnPos, Color.white);
                // Choose Line.
                int num = Random.Range(0, 3);
                if (num == 0)
                {
                    SpawnCoinsStraight(coins, "top", transform.position);
                }
                else if (num == 1)
                {
                    SpawnCoinsStraight(coins, "mid", transform.position);
                }
                else if (num == 2)
                {
                    SpawnCoinsStraight(coins, "bot", transform.position);
                }
            }            
		}
		//Stop on player death
		if(!gameContScript.playerDead)
		{
			// Rescheduling depends only on playerDead and not on shouldSpawnCoins, so ticks keep
			// coming during a stream and simply place nothing.
			Invoke("Spawn", Random.Range(spawnMin, spawnMax));
		}
	}

	/// <summary>
	/// Ends the per-coin cooldown started in Update, which lets the next stream tick run.
	/// </summary>
	private void SpawningCoolDown()
	{
		spawning = false;
	}

	/// <summary>
	/// Ends the pause after a stream pattern, so single stream coins resume.
	/// </summary>
	private void PatternSpawn()
	{
		patternStream = false;
	}

	//Spawns a coin on a lane
	public void SpawnCoin(int lane)
	{
		//Position
		Vector3 spawnPos = transform.position;
		// Lane 2 is folded into lane 1 before the height is chosen, so a bottom-lane stream coin
		// is placed at coinSpawnMid: newLane 2 becomes 1, which gives y = coinSpawnMid.
		if(lane == 2)
		{
			lane--;
		}

		if(lane == 0)
		{
			spawnPos.y = coinSpawnTop;
		}
		else if(lane == 1)
		{
			spawnPos.y = coinSpawnMid;
		}
		else if(lane == 2)
		{
            spawnPos.y = coinSpawnBot;
		}
		
		//Spawn obj
		GameObject coinObj = (GameObject)Instantiate(coin, spawnPos, Quaternion.identity);    
		//pass GO to the coin so that it can update score and increment speed
		coinObj.GetComponentInChildren<CoinScript>().setGameObjects(playerGO, gameCont);
        coinObj.GetComponentInChildren<CoinScript>().setHud(hudCam);
	}

	//Spawns a number of coins on one lane
	public void SpawnCoinsStraight(int coins, string lane, Vector3 hitPos)
	{
		//Check if it has to spawn a lot
		int streamRandom = Random.Range(0, 100);

		// The stream roll happens on every call, so each straight row has a streamChance in 100
		// chance to become a stream instead; for example, streamChance 20 streams on rolls 0 to
		// 19.
		if(streamRandom < streamChance)
		{
			shouldSpawnCoins = false;
			// After 10 seconds, AllowCoins ends both the stream and the pause on normal spawning.
			Invoke("AllowCoins", 10);
			streaming = true;
		}


		//Stream mode
		if(streaming)
		{
			// A stream places nothing here and only sets the starting lane. wasLane is made equal
			// to newLane, so a stream that starts in the middle first weaves to the bottom. hitPos
			// and coins are ignored, and a lane string other than top, mid or bot leaves the lanes
			// as they were.
			if(lane == "top")
			{
				newLane = 0;
				wasLane = 0;
			}
			else if(lane == "mid")
			{
				newLane = 1;
				wasLane = 1;
			}
			else if(lane == "bot")
			{
				newLane = 2;
				wasLane = 2;
			}
		}
		//Straight coins, no stream
		else
		{
			if(lane == "top")
			{
				// Rows start 0.5 units before the hit point and step 0.3 to the right, so 4 coins
				// with a hit at x = 10 land at 9.5, 9.8, 10.1 and 10.4. A coin count of 0 or less
				// places nothing.
				Vector3 spawnPos = transform.position;
				spawnPos.y = coinSpawnTop;
				spawnPos.x = hitPos.x - 0.5f;

				for(int i = 0; i < coins; i++)
				{
					GameObject coinObj = (GameObject)Instantiate(coin, spawnPos, Quaternion.identity);
					coinObj.GetComponentInChildren<CoinScript>().setGameObjects(playerGO, gameCont);
                    coinObj.GetComponentInChildren<CoinScript>().setHud(hudCam);
					spawnPos.x = spawnPos.x + 0.3f;
				}
			}
			else if(lane == "mid")
			{
				Vector3 spawnPos = transform.position;
                spawnPos.y = coinSpawnMid;
				spawnPos.x = hitPos.x - 0.5f;

				for(int i = 0; i < coins; i++)
				{
					GameObject coinObj = (GameObject)Instantiate(coin, spawnPos, Quaternion.identity);
					coinObj.GetComponentInChildren<CoinScript>().setGameObjects(playerGO, gameCont);
                    coinObj.GetComponentInChildren<CoinScript>().setHud(hudCam);
					spawnPos.x = spawnPos.x + 0.3f;
				}
			}
			else if(lane == "bot")
			{
                Vector3 spawnPos = transform.position;
                spawnPos.y = coinSpawnBot;
				spawnPos.x = hitPos.x - 0.5f;

				for(int i = 0; i < coins; i++)
				{
					GameObject coinObj = (GameObject)Instantiate(coin, spawnPos, Quaternion.identity);
					coinObj.GetComponentInChildren<CoinScript>().setGameObjects(playerGO, gameCont);
                    coinObj.GetComponentInChildren<CoinScript>().setHud(hudCam);
					spawnPos.x = spawnPos.x + 0.3f;
				}
			}
		}
	}

	/// <summary>
	/// Places one pattern prefab and wires the CoinScript on each of its grandchildren; patterns
	/// must not be empty.
	/// </summary>
	public void SpawnCoinsPattern (Vector3 hitPos)
	{
		//Position first
		Vector3 spawnPos = transform.position;
        // Outside a stream, patterns stay at this height, and only the x offset depends on which
        // pattern is drawn.
        spawnPos.y = coinSpawnMid;
		
		//If is a stream put on a lane
        if (streaming)
        {
            // During a stream the first pattern is always used, placed 0.8 before the hit point at
            // the pattern height of the current lane.
            spawnPos.x = hitPos.x - 0.8f;
            if (newLane == 0)
            {
                spawnPos.y = patternSpawnTop;
            }
            else if (newLane == 1)
            {
                spawnPos.y = patternSpawnMid;
            }
            else if (newLane == 2)
            {
                spawnPos.y = patternSpawnBot;
            }

            //Spawn
            GameObject patternInstance = (GameObject)Instantiate(patterns[0], spawnPos, Quaternion.identity);

            //Set Game Object
            foreach (Transform child in patternInstance.transform)
            {
                // Only children of children are reached, and each one needs a CoinScript on
                // itself, because GetComponent returns null otherwise and the call throws.
                foreach (Transform child2 in child.transform)
                {
                    child2.gameObject.GetComponent<CoinScript>().setGameObjects(playerGO, gameCont);
                    child2.GetComponentInChildren<CoinScript>().setHud(hudCam);
                }
            }
        }
		//Random pattern
		else 
		{
			// Any index can be drawn. Index 0 is shifted 0.8 back, index 1 is placed 0.05 past the
			// hit, and every other index 0.5 back; for example, a hit at x = 10 puts pattern 1 at
			// 10.05.
			int pattern = Random.Range(0, patterns.Length);
            // Top
            if (pattern == 0)
            {
                spawnPos.x = hitPos.x - 0.8f;
            }
            //Bottom
            else if (pattern == 1)
            {
                spawnPos.x = hitPos.x + 0.05f;
            }
            // Middle
            else
            {
                spawnPos.x = hitPos.x - 0.5f;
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
	}

	/// <summary>
	/// Scheduled 10 seconds after a stream starts; it clears streaming so Update stops weaving and
	/// lets Spawn place rows again.
	/// </summary>
	public void AllowCoins()
	{
		shouldSpawnCoins = true;
		streaming = false;
	}
}
