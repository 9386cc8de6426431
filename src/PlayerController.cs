/*
 * Drives the runner. PlayerUserControl calls Move each frame with jump and throw presses and the
 * game speed; Move starts jumps, throws donuts and pushes x forward. FixedUpdate either applies
 * ground steering or carries the jump arc with hand-rolled gravity until the body drops back to
 * its take-off height. Donut stock and the selected type live in static DonutManager fields, which
 * throwing uses up and falls back through. Trigger hits on Paint colliders either stun the player
 * briefly or end the run through GameController and a delayed GameOver call.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float verticalMovementSpeed = 5f;
	public float minY = 0.64f;
	public float maxY = 0.95f;
	public float jumpForce = 10f;
	public float gravity = 9f;
	public float maxJump = 4.5f;
	public GameController gameCont;
	public GameOver gameOverGO;
	public DonutUI donutUI;

	/// <summary>
	/// The prefab instantiated on each throw; it is swapped to the next stocked type when the
	/// current type runs out.
	/// </summary>
	public GameObject currentDonut; 
	public bool isInvincible;
	public float move;
	public bool isJumping;
	public float jumpLength;
	public float moveSpeed;

	public GameObject defaultDonut;
	public GameObject RainbowPony;
	public GameObject FatElvis;
	public GameObject GooeyButter;

	private bool isGrounded = true;
	private bool facingRight = true;
	/// <summary>
	/// While airborne its y is used as the vertical jump velocity; after landing it holds the
	/// landing height, and the next jump adds jumpForce to that.
	/// </summary>
	private Vector3 moveDirection;
	private float jumpFromPos;
	private float jump;
	public bool isDead;
	private bool spinning;
	private bool canThrowDonut = true;
	public float donutCD = 0.3f;
	private bool stunned;

	private bool isDying;

	private Animator anim;
	public AudioClip jumpClip, fallClip, throwClip, spinOutClip, skidClip;

	// Use this for initialization
	void Start () {
		moveDirection = this.transform.position;
		anim = GetComponent<Animator>();		
		moveSpeed = gameCont.getSpeed();
	}

	void setDead() {
		anim.SetBool("Dead", true);
	}

	/// <summary>
	/// The isDead guard makes this run once per life. For one second isDying makes Update push x
	/// forward by 0.02 each frame.
	/// </summary>
	public void PlayerDead() {
		if (isDead == false) {
			isDying = true;
			Invoke("CancelIsDying",1f);
			anim.SetTrigger("Falling");
			anim.SetBool("Dying", true);
			isDead = true;
			stunned = true;
			audio.PlayOneShot(fallClip, 1.0f);
			gameCont.PlayerDead();		
		}
	}

	/// <summary>
	/// Clears the death and stun flags so that Move accepts input again.
	/// </summary>
	public void PlayerContinue() {
		isDead = false;
		stunned = false;
		anim.SetBool("Dead", false);
		anim.SetBool("Dying", false);
	}

	void Update() {
		if (isDying == true) {
			Vector3 updatedPos = this.transform.position;
			updatedPos.x += 0.02f;
			this.transform.position = updatedPos;			
			
		}
	}

	void CancelIsDying() {
		isDying = false;
	}

	void GameOver() {
		gameOverGO.ShowSelf();
	}

	public void Move(bool jumpInput, bool throwDone, float speed){
		moveSpeed = speed;
		if (stunned == false) {
			// A jump can only start from the ground. The start velocity is moveDirection.y +
			// jumpForce, capped at maxJump: from a landing height of 0.8 with jumpForce 10 the sum
			// is 10.8, so the velocity becomes 4.5.
			if ((isGrounded == true) && (jumpInput == true)) {
				isJumping = true;
				isGrounded = false;
				jumpFromPos = this.transform.position.y;
		 		rigidbody2D.velocity = new Vector2(0,0);
				jump = moveDirection.y + jumpForce;
				if (jump > maxJump) {
					jump = maxJump;
				}
				moveDirection.y = jump;
				anim.SetBool("Grounded", isGrounded);
				anim.SetTrigger("JumpTrigger");
				audio.PlayOneShot(jumpClip, 1.0f);

			}

			if (throwDone == true) {
				bool hasDonut = false;
				// A throw needs stock of any type, not necessarily of the selected type.
				if (DonutManager.rainbow > 0 || DonutManager.elvis > 0 || DonutManager.gooey > 0 || DonutManager.glazed > 0) {
					hasDonut = true;
				}

				if ((canThrowDonut == true) && (hasDonut == true)) {
					Vector3 updatedPos = this.transform.position;
					updatedPos.y = this.transform.position.y + 0.3f;

					Instantiate(currentDonut, updatedPos, Quaternion.identity);
					DonutManager.thrownDonuts++;
					// Special types fall back in the order rainbow (3), Fat Elvis (2), Gooey
					// Butter (1), then glazed (0), skipping empty ones. For example, throwing the
					// last rainbow with elvis 0 and gooey 2 switches to GooeyButter. Glazed stock
					// only drops when specialDonut is false and donutType is 0.
					if (DonutManager.specialDonut == true) {

						if (DonutManager.donutType == 3) {
							DonutManager.rainbow--;
							if (DonutManager.rainbow <= 0) {
								DonutManager.rainbow = 0;
								if (DonutManager.elvis > 0) {
									DonutManager.donutType = 2;
									this.currentDonut = FatElvis;
									donutUI.CurrentDonut("FatElvis");
								} else if (DonutManager.gooey > 0) {
									DonutManager.donutType = 1;
									this.currentDonut = GooeyButter;
									donutUI.CurrentDonut("GooeyButter");
								} else {
									DonutManager.donutType = 0;
									this.currentDonut = defaultDonut;
									donutUI.CurrentDonut("Glazed");
									DonutManager.specialDonut = false;								
								}									
							}
						} else if (DonutManager.donutType == 2) {
							DonutManager.elvis--;
							if (DonutManager.elvis <= 0) {
								DonutManager.elvis = 0;
								if (DonutManager.gooey > 0) {
									DonutManager.donutType = 1;
									this.currentDonut = GooeyButter;
									donutUI.CurrentDonut("GooeyButter");
								} else {
									DonutManager.donutType = 0;									
									this.currentDonut = defaultDonut;
									donutUI.CurrentDonut("Glazed");
									DonutManager.specialDonut = false;								
								}									
							}
						} else if (DonutManager.donutType == 1) {
							DonutManager.gooey--;
							if (DonutManager.gooey <= 0) {
								DonutManager.gooey = 0;
								DonutManager.donutType = 0;
								this.currentDonut = defaultDonut;
								donutUI.CurrentDonut("Glazed");
								DonutManager.specialDonut = false;									
							}
						}


					} else if (DonutManager.donutType == 0) {
						DonutManager.glazed--;
						if (DonutManager.glazed <= 0) {
							DonutManager.glazed = 0;
						}
					}
					
					// Blocks further throws until ResetDonutCD runs donutCD seconds later.
					canThrowDonut = false;
					Invoke("ResetDonutCD", donutCD);
					anim.SetTrigger("ThrowDone");
					audio.PlayOneShot(throwClip, 1.0f);

				}			

			}
		}

		if (Input.GetKeyDown(KeyCode.I)) {
			if (isInvincible) {
				isInvincible = false;
			} else {
				isInvincible = true;
			}

		}

		//Clamping position so it doesn't go out of the camera's view.
		Vector3 pos = transform.position;
		if (!isJumping) {
			pos.y = Mathf.Clamp(pos.y, minY, maxY); 
		} else {
			//Do nothing, prevents jump off screen.
		}

		// Forward motion is added once per call; jumps add jumpLength on top of it unless the game
		// is paused.
		pos.x += moveSpeed;
		if ((isJumping == true) && (gameCont.gamePaused == false)) {
			pos.x += jumpLength;
		}

		transform.position = pos;
	}


	void FixedUpdate() {
		// On the ground, vertical steering comes from move. Move is zeroed at the end of each
		// physics step, so any value written to it lasts for one step.
		if ((isJumping == false) && (isGrounded == true)) {
			if (stunned == false) {
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, move * verticalMovementSpeed);
			}
			
		} else {
			moveDirection.y -= gravity * Time.deltaTime;
			transform.Translate(new Vector3(0, moveDirection.y, moveDirection.z) * Time.deltaTime);
			// Landing snaps y back to exactly jumpFromPos, keeps the current x, takes z from
			// moveDirection and restores the grounded state.
			if (this.transform.position.y <= jumpFromPos) {
				moveDirection.y = jumpFromPos;
				moveDirection.x = this.transform.position.x;
				this.transform.position = moveDirection;
				isJumping = false;
				isGrounded = true;
				jumpFromPos = 0;
				jump = 0;
				anim.SetBool("Grounded", isGrounded);
			}
		}

		move = 0;
	}

	void OnTriggerEnter2D(Collider2D other){
		if ((other.tag == "Paint") && (spinning == false)) {
			// The exact collider type decides the effect. A circle spins and stuns the player for
			// 1 s. A box kills the player unless invincible and shows the game over screen 2 s
			// later.
			if (other.GetType() == typeof(CircleCollider2D)) {
				spinning = true;
				stunned = true;
				anim.SetTrigger("Spinning");
				Invoke("StopSpinning", 1f);
				audio.PlayOneShot(spinOutClip, 1.0f);
			} else if (other.GetType() == typeof(BoxCollider2D)) {
				Debug.Log ("Hit the can");
				if (isInvincible == false) {
					if (isDead == false) {
						gameCont.StopSpeed();
						PlayerDead();
						Invoke("GameOver", 2f);
					}
				} else {
					//Do nothing, invincible.
				}
			}

		}		
	}

	void StopSpinning() {
		spinning = false;
		stunned = false;
	}

	void ResetDonutCD() {
		canThrowDonut = true;
	}

	void Flip() {
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
