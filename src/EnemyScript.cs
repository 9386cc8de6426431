/*
 * Moves an enemy's parent object along x every frame, toward the player, at a pace tied to the
 * game speed, and handles its collisions. When it touches the player, the player dies and the
 * game-over screen appears 2 seconds later. Tagged power-up colliders instead switch it into one
 * exit mode: fly away, spin away or rainbow dash. Each exit mode schedules CleanUp after 3
 * seconds, which destroys the parent. SetGameObjects must run before the first Update or trigger,
 * because both use the references it fills.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	
	private float enemySpeed;
	public float enemyGain, enemyMargin;
	
	private GameObject playerGO;
	private PlayerController playerCont;
	private GameController gameCont;
	
	private HazardSpawnerScript hazards;
	private EnemySpawner enemySpawn;
	
	private HUDScript hud;
	
	/// <summary>
	/// Set true by every exit mode, and never cleared here; once true, a later touch with the
	/// player no longer kills them.
	/// </summary>
	public bool enemyHit = false;
	private bool shouldFlyAway = false;
	private bool rainbowPonyDash = false;
	private bool spinAway = false;
	public Vector3 flyAway;
	
	public ParticleSystem particles;
	public ParticleSystem rainbow;
	public GameObject coin;
	
	private GameOver gameOverGO;
	private Animator anim;
	
	public float minY = 0.59f;
	public float maxY = 0.95f;
	
	public AudioClip skidClip;
	
	public bool canBeHit = true;
	/// <summary>
	/// Scales the game speed while spinning away; a negative value moves the enemy toward negative
	/// x.
	/// </summary>
	public float spinAwayMultiplier = -0.5f;
	
	// Use this for initialization
	void Start () {
		
		// The Animator must be on this same object, because SpinAway sets its "Spinning" trigger.
		anim = GetComponent<Animator>();
	}
	
	//Set GameObject information
	public void SetGameObjects(GameObject player, GameController gameController, GameOver gameOver, HUDScript hudCam, HazardSpawnerScript hazardSpawner, EnemySpawner enemySpawner) {
		playerGO = player;
		playerCont = playerGO.GetComponent<PlayerController>();
		gameCont = gameController;
		gameOverGO = gameOver;
		hud = hudCam;
		hazards = hazardSpawner;
		enemySpawn = enemySpawner;
	}
	
	//Called when the enemy is glazed or iced
	private void EnemyDead() {
		particles.Stop();
		
		// Integer arguments make Random.Range exclude its maximum, so x is 7 to 9 and y is 1 to 9,
		// in units per second.
		float randomX = Random.Range(7,10);
		float randomY = Random.Range(1,10);
		flyAway = new Vector3(randomX,randomY,-1);
		enemyHit = true;
		shouldFlyAway = true;
		// Destroys the parent after 3 seconds, so the flight can leave the screen first.
		Invoke("CleanUp",3);
	}
	
	//Called when at fat elvis
	//instansiates coins on itself
	private void SpawnCoins() {
		Vector3 spawn = transform.position;
		spawn.x += 0.2f;
		
		GameObject newCoin = (GameObject)Instantiate(coin, spawn, Quaternion.identity);
		
		// Expects the coin prefab's CoinScripts two levels down; any grandchild without one makes
		// GetComponent return null and throws.
		foreach (Transform child in newCoin.transform) {
			foreach (Transform grandchild in child.transform) {
				grandchild.gameObject.GetComponent<CoinScript>().setGameObjects(playerGO , gameCont.gameObject);
				grandchild.gameObject.GetComponent<CoinScript>().setHud(hud);
        	}
		}
	}
	
	//Called when hit by gooey butter
	//Turns away from screen offscreen and goes away
	private void SpinAway() {
		anim.SetTrigger("Spinning");
		enemyHit = true;
		spinAway = true;
		
		audio.PlayOneShot(skidClip,1f);
		
		enemySpawn.CancelEnemy();
		Invoke("CleanUp",3);
	}
	
	//Called when rainbow dash effect on
	private void RainbowDash() {
		// Stops hazard spawning before calling ReactivateSpawn.
		hazards.shouldSpawnHazard = false;
		
		hazards.ReactivateSpawn();
	
		enemyHit = true;
		rainbowPonyDash = true;
		rainbow.Play();
		rainbow.enableEmission = true;
		Invoke("CleanUp",3);
	}
	
	void Update() {
		// The checks run in this order, so fly-away wins if more than one mode flag is set.
		if(shouldFlyAway == true) {
			
			transform.Rotate(Vector3.forward * -10);
			transform.parent.transform.Translate(flyAway * Time.deltaTime, Space.World);
		}else if(rainbowPonyDash){
			
			Vector3 position = transform.parent.transform.position;
			// A fixed 0.2 units per frame, with no deltaTime scaling.
			enemySpeed = 0.2f;
			
			
			position.x +=  enemySpeed;
			
			particles.emissionRate = 1.0f + (enemySpeed * 4);
			
			transform.parent.transform.position = position;
		} else if(spinAway) {
			
			Vector3 position = transform.parent.transform.position;
			
			// Speed 0.1 with gain 0.02 gives 0.1 × -0.5 - 0.02 = -0.07 per frame.
			enemySpeed = gameCont.getSpeed()*spinAwayMultiplier - enemyGain;
			position.x += enemySpeed;
			transform.parent.transform.position = position;
			
		} else {
			Vector3 position = transform.parent.transform.position;
			
			//Move faster to the player
			enemySpeed = gameCont.getSpeed()*1.8f + enemyGain;
			position.x += enemySpeed;
			
			particles.emissionRate = 1.0f + (enemySpeed * 4);
		
			// Adds the player's jumpLength to the step on every frame the player is jumping.
			if(playerCont.isJumping) {
				position.x += playerCont.jumpLength;
			}
			// Once the enemy has passed the player's x, the flag stays false; nothing in this
			// class reads it.
			if(position.x > playerGO.transform.position.x) {
				canBeHit = false;
			}
			
			if(!gameCont.gamePaused) {
				transform.parent.transform.position = position;
			}
		}
	}
	
	void GameOver() {
		gameOverGO.ShowSelf();
	}
	
	void CleanUp() {
		Destroy(transform.parent.gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// Kills the player only if the enemy has not been hit and the player is neither invincible
		// nor already dead.
		if(other.tag == "Player" && !enemyHit && !playerCont.isInvincible && !playerCont.isDead) {
			gameCont.StopSpeed();
			playerCont.PlayerDead();
			Invoke("GameOver",2);
		} else if( other.tag == "Glazed") {
			EnemyDead();
			
			// Destroys the parent of the collider, so power-up colliders must sit on a child
			// object.
			Destroy(other.gameObject.transform.parent.gameObject);
		} 
		else if( other.tag == "GooeyButter") {
			SpinAway();
			Destroy(other.gameObject.transform.parent.gameObject);
			
		}
		else if(other.tag == "RainbowPony") {
			RainbowDash();
			Destroy(other.gameObject.transform.parent.gameObject);
		}
		else if(other.tag == "FatElvis") {
			EnemyDead();
			SpawnCoins();
			Destroy(other.gameObject.transform.parent.gameObject);
		}
		else if(other.tag == "Hazards" || other.tag == "Paint") {
			// During a rainbow dash, hazards and paint are destroyed: their parent if they have
			// one, otherwise the object itself.
			if(rainbowPonyDash)  {
				if(other.gameObject.transform.parent) {
					Destroy(other.gameObject.transform.parent.gameObject);
				} else {
					Destroy(other.gameObject);
				}
			}
		}
	}
}
