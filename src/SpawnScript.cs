using UnityEngine;

public class SpawnScript : MonoBehaviour {

	public GameObject[] obj; 		//Dirt, rubble, trash
	public GameController gameContScript;
	public bool shouldSpawn;
	public float spawnMin = 1f;
	public float spawnMax = 2f;

	private void Awake()
	{
		gameContScript.StartTheGame += BeginSpawning;
	}

	// Use when the game starts, not in the constructor
	protected virtual void BeginSpawning(GameObject player)
	{
		shouldSpawn = true;
		Spawn ();
		gameContScript.StartTheGame -= BeginSpawning; //this line unsubscribes to the event so that if played after death does not call BeginSpawning
		gameContScript.PlayerDied += playerDied;
	}

	//When the player finishes the game, shouldSPawn = false
	protected virtual void playerDied()
	{
		shouldSpawn = false;
		gameContScript.PlayerDied -= playerDied;
	}
	
	protected virtual void Spawn ()
	{
		//Stop once the player has died
		if(!shouldSpawn) return;
		
		//Position
		Vector3 spawnPos = transform.position;
		
		//Z position, for camera depth
		spawnPos.z = -1;
		
		//Spawn
		Instantiate(obj[Random.Range (0, obj.Length)], spawnPos, Quaternion.identity);
		
		//Using invoke to keep method running.
		Invoke ("Spawn", Random.Range (spawnMin, spawnMax));
		
	}
}
