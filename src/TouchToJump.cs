/*
 * Acts as an on-screen jump button: once the game starts, any active touch that lands on this
 * object's 2D collider sets the player's jump flag and shows the pressed sprite. It hides when the
 * player dies and returns when the player continues, swapping its PlayerDied and PlayerContinued
 * subscriptions each time so only one is active.
 */
using UnityEngine;

public class TouchToJump : MonoBehaviour {

	public Sprite normalSprite, activeSprite;
	public Camera hudCam;
	private PlayerUserControl playerUserCont;
	public GameController gameCont;
	private bool gameBegan;
	private bool updateSprite;

	void Awake()
	{
		//Hide renderer to be able to begin the game clicking the jump button.
		renderer.enabled = false;
		gameCont.StartTheGame += BeginGame;
	}

	//Set gameobject when called by gamecontroller
	public void BeginGame(GameObject player) 
	{
		playerUserCont = player.GetComponent<PlayerUserControl> ();
		renderer.enabled = true;
		gameCont.StartTheGame -= BeginGame;
		gameBegan = true;
		gameCont.PlayerDied += playerDead;
	}


	private void playerDead()
	{
		// Deactivating the object stops Update, but the PlayerContinued handler still runs because
		// the controller's event holds it.
		gameObject.SetActive (false);
		gameCont.PlayerDied -= playerDead;
		gameCont.PlayerContinued += playerContinue;
	}

	private void playerContinue()
	{
		gameObject.SetActive (true);
		renderer.enabled = true;
		gameCont.PlayerContinued -= playerContinue;
		gameCont.PlayerDied += playerDead;
	}

	void Update()
	{
		if(gameBegan && gameCont.levelSpeed > 0)
		{
			//Touch controls
			int i = 0;
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{
					i++;

					//Get mouse click
					Vector3 temp = hudCam.ScreenToWorldPoint(touch.position);
					Vector2 touchPoint = new Vector2(temp.x,temp.y);
					// The touch is projected through the HUD camera, and the collider OverlapPoint
					// returns at that point must be this button's own.
					if (collider2D == Physics2D.OverlapPoint(touchPoint))
					{
						playerUserCont.jump = true;
						GetComponent<SpriteRenderer>().sprite = activeSprite;
						updateSprite = true;
					}
					else 
					{
						if(updateSprite)
						{
							GetComponent<SpriteRenderer>().sprite = normalSprite;
							updateSprite = false;
						}
					}
				}
				else 
				{
					if(updateSprite)
					{
						GetComponent<SpriteRenderer>().sprite = normalSprite;
						updateSprite = false;
					}
				}


			}
		}

	}
}
