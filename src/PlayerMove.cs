/*
 * Moves one character each frame: Update reads keyboard, controller and mouse input to move, jump,
 * shoot and wrap around the screen edges, and sets Animator parameters on both the character and
 * the main camera. The trigger callbacks set the flags that Update reads (canJump, BigAllowToJump,
 * cantMoveLeft, cantMoveRight) and can replace this object with another prefab. CanBePlayed gates
 * all input, and SwitchStatus flips it. Start must run before Update because it caches rb and
 * CamAnim.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.EventSystems;

public class PlayerMove : MonoBehaviour {

	public float MoveSpeed;

	/// <summary>
	/// Last raycast hit x and player x. They persist between frames, so a mouse ray that misses
	/// keeps steering toward the previous target.
	/// </summary>
	private float clickXPos;
	private float PlayerXPos;
	private Rigidbody rb;
	public Animator animator;

	public GameObject deadPlayer;

	public AudioClip[] runningClipsNormal;
	public AudioSource audioRun;
	public AudioSource audioJump;
	public AudioSource audioFeder;

	public GameObject sleeping;

	/// <summary>
	/// With are3 set, SwitchStatus cycles ReihenfolgeBei3 through 0, 1, 2, and the character is
	/// playable only at 0.
	/// </summary>
	public bool are3;
	public int ReihenfolgeBei3;

	/// <summary>
	/// Gates all input in Update, the trigger handling in OnTriggerStay, and the SuperPlayer and
	/// SuperFocus swaps in OnTriggerEnter.
	/// </summary>
	public bool CanBePlayed = true;
	private Animator CamAnim;

	/// <summary>
	/// canJump is cleared by a jump and inside DontJump2 zones, and set again on touching
	/// ground-like triggers; BigAllowToJump is false only while inside a DontJump zone.
	/// </summary>
	public bool canJump = true;
	public bool BigAllowToJump = true;

	public GameObject SuperPlayer;
	public GameObject SuperFocus;

	public bool isSuperDude;
	public GameObject superSphere;
	public GameObject superSphere2;
	public bool isExtraGamemode;
	public bool hasFocus;
	public bool canMove4Directions;
	public GameObject DirectionGuy;
	public LayerMask mask;

	/// <summary>
	/// Picks the jump force: +790 along transform.up when true, -390 when false.
	/// </summary>
	public bool normalGravity = true;
	/// <summary>
	/// True when the last movement was along x; OnTriggerStay uses it to choose which position axis
	/// to freeze on bodies the character touches.
	/// </summary>
	public bool movingNormal = true;

	/// <summary>
	/// Like clickXPos, these persist, so 4-direction mouse steering reuses the last hit when the
	/// masked raycast misses.
	/// </summary>
	float clickDistanceX=0;
	float clickOffsetZ=0;

	public bool dontUsePortal;

	public GameObject portalEffect;

	public bool canShoot;
	public GameObject bulletToShoot;

	/// <summary>
	/// Set from colliders named RIGHT or LEFT in OnTriggerStay, and both cleared when leaving a
	/// DontJump2 or DontJump3 trigger.
	/// </summary>
	public bool cantMoveLeft;
	public bool cantMoveRight;

	/// <summary>
	/// Cleared on every jump and set again by jumpBugFixer 0.3 s later, so at most one jump starts
	/// per 0.3 s.
	/// </summary>
	bool jumpAgain = true;

	/// <summary>
	/// Returns the Animator Jump parameter to 0 0.3 s after a jump sets it to -1.
	/// </summary>
	IEnumerator waitAndChange()
	{
		yield return new WaitForSeconds(0.3f);
		animator.SetInteger("Jump",0);
	}

	/// <summary>
	/// If a ground trigger sets canJump true during the first 0.3 s of takeoff, this clears it
	/// again so no second jump starts mid-air; reopening jumpAgain then lets the next landing allow
	/// a jump.
	/// </summary>
	IEnumerator jumpBugFixer()
	{
		yield return new WaitForSeconds(0.3f);
		canJump = false;
		jumpAgain = true;
	}


	void Start ()
	{
		// runningClipsNormal must not be empty: Random.Range(0, 0) returns 0, and index 0 of an
		// empty array throws.
		if(gameObject.tag != "PlayerToKill" && gameObject.tag != "Untagged")
		{
			audioJump.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
		}

		// Every character turns on the main camera's Fisheye at strength 0.8 and caches the camera
		// Animator that Update drives through CamAnim.
		Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;
		Camera.main.GetComponent<Fisheye> ().strengthX = 0.8f;
		Camera.main.GetComponent<Fisheye> ().strengthY = 0.8f;
		CamAnim = Camera.main.GetComponent<Animator> ();

		// Physics.gravity is global, so each spawned character resets it to the default downward
		// value for the whole scene.
		Physics.gravity = new Vector3(0,-9.81f,0);
		rb = GetComponent<Rigidbody>();
		if(CanBePlayed == false)
		{
			sleeping.SetActive(true);
		}
		// Super and focus characters spawned by OnTriggerEnter notify the canvas, get a 720 upward
		// push and start the run sound as they appear.
		if(isSuperDude == true && isExtraGamemode == false)
		{
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
			rb.AddForce(transform.up * 720);

			if(audioRun.isPlaying == false)
			{
					audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
					audioRun.Play();
			}
		}

		if(hasFocus == true)
		{
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
			rb.AddForce(transform.up * 720);
			
			
			if(audioRun.isPlaying == false)
			{
				audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
				audioRun.Play();
			}

			// Focus characters widen the orthographic camera to size 10, and Update wraps them at
			// ±14 instead of ±8.
			Camera.main.GetComponent<Camera>().orthographicSize = 10;
		}
	}

	void Update ()
	{
		// F2 loads the scene with the next build index.
		if(Input.GetKeyDown(KeyCode.F2))
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}

		// An inactive superSphere grows 0.75 scale units per second per axis (0.5 × 1.5) up to 15
		// without focus, so growing from 0 takes 20 s. With focus it grows 0.7 per second up to
		// 25, and superSphere2 must then be assigned.
		if (isSuperDude == true)
		{
			if(hasFocus == false)
			{
				if(superSphere.transform.localScale.x < 15 && superSphere.activeInHierarchy == false)
				{
					
					superSphere.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.5f  * Time.deltaTime;
					if(isExtraGamemode == true)
					{
						superSphere2.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.5f  * Time.deltaTime;
					}
				}
			}
			
			else if (hasFocus == true)
			{
				if(superSphere.transform.localScale.x < 25 && superSphere.activeInHierarchy == false)
				{
					superSphere.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.4f  * Time.deltaTime;
					superSphere2.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.4f  * Time.deltaTime;
				}
			}
		}

		// Input is ignored while the pointer is over a UI element, so clicks on UI buttons don't
		// steer or jump.
		if (CanBePlayed == true && EventSystem.current.IsPointerOverGameObject() == false)
		{
			if(canShoot == true)
			{
				// Holding q or e turns the character toward yaw 180 or 0. A bullet spawns only on
				// the press frame, with direction 0 for q and 1 for e.
				if(Input.GetKey("q") || Input.GetButton("ShootControllerLeft"))
				{
					if(Input.GetKeyDown("q") || Input.GetButtonDown("ShootControllerLeft"))
					{
						GameObject bullet = Instantiate(bulletToShoot, transform.position, transform.rotation) as GameObject;
						bullet.GetComponent<ChangeTagAfter>().direction = 0;
						bullet.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;
					}
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,180,0), 7 * Time.deltaTime);
				}
				else if(Input.GetKey("e") || Input.GetButton("ShootControllerRight"))
				{
					if(Input.GetKeyDown("e") || Input.GetButtonDown("ShootControllerRight"))
					{
						GameObject bullet = Instantiate(bulletToShoot, transform.position, transform.rotation) as GameObject;
						bullet.GetComponent<ChangeTagAfter>().direction = 1;
						bullet.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;
					}
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,0), 7 * Time.deltaTime);
				}
			}

			if(hasFocus == false)
			{
				// Crossing x = -8 teleports to +8 and back the other way, with a portal effect.
				// localPosition is given world values, which match only when there is no offset
				// parent.
				if(transform.position.x < -8 && dontUsePortal == false)
				{
					Instantiate(portalEffect, transform.position, transform.rotation);
					transform.localPosition = new Vector3(8, transform.position.y, transform.position.z);
				}
				else if (transform.position.x > 8 && dontUsePortal == false)
				{
					Instantiate(portalEffect, transform.position, transform.rotation);
					transform.localPosition = new Vector3(-8, transform.position.y, transform.position.z);
				}

				// Caps upward speed at 5.9 each frame (5.8 for focus), which limits jump height
				// regardless of the applied force.
				if( rb.velocity.y > 5.9f)
				{
					rb.velocity = new Vector3(rb.velocity.x, 5.9f, rb.velocity.z);
				}
			}
			else
			{
				if(transform.position.x < -14)
				{
					transform.localPosition = new Vector3(14, transform.position.y, transform.position.z);
				}
				else if (transform.position.x > 14)
				{
					transform.localPosition = new Vector3(-14, transform.position.y, transform.position.z);
				}

				if( rb.velocity.y > 5.8f)
				{
					rb.velocity = new Vector3(rb.velocity.x, 5.8f, rb.velocity.z);
				}
				
			}
			// JumpController uses GetButton, so holding it retries every frame; the flags checked
			// below keep that to a single jump.
			if ((Input.GetMouseButtonDown(1) && isSuperDude == false) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButton("JumpController") || ( Input.GetKeyDown("w") && canMove4Directions == false) )
			{
				// All three must hold: canJump (landed), BigAllowToJump (not in a DontJump zone)
				// and jumpAgain (0.3 s since the last jump).
				if( (canJump == true && BigAllowToJump == true && jumpAgain == true))
				{
					animator.SetInteger("Jump",-1);
					StartCoroutine(waitAndChange());
					if(normalGravity == true)
					{
						rb.AddForce(transform.up * 790);
					}
					else
					{
						rb.AddForce(transform.up * -390);
					}

					canJump = false;
					jumpAgain = false;

					// Each jump plays a random clip at a random pitch between 0.9 and 1.1.
					audioJump.pitch = Random.Range(0.9f,1.1f);
					audioJump.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
					audioJump.Play();
					StartCoroutine(jumpBugFixer());
				}
			}

			// For super characters, a right click activates the sphere and ends control by
			// clearing CanBePlayed; in the extra gamemode it also hides superSphere2.
			if (Input.GetMouseButtonDown(1) && isSuperDude == true && superSphere != null)
			{
				superSphere.SetActive(true);
				CanBePlayed = false;

				if(isExtraGamemode == true)
				{
					superSphere2.SetActive(false);
				}
			}


			// Movement is checked in priority order: right, left, w/s in 4-direction mode, mouse,
			// then a bare key press. Holding a and d together moves neither way. The controller
			// axis dead zone is 0.4. Position changes directly by MoveSpeed units per second,
			// bypassing the rigidbody.
			if(Input.GetKey("a") == false && (Input.GetKey("d") || Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("LeftRightController") > 0.4f) && cantMoveRight == false)
			{
				transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
				animator.SetInteger("Anim",1);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,0), 7 * Time.deltaTime);
				movingNormal = true;
				CamAnim.SetInteger("Anim",1);

				// The run sound restarts with a random clip only when silent and while canJump is
				// true.
				if(audioRun.isPlaying == false && canJump == true)
				{
					audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
					audioRun.Play();
				}
			}
			else if ((Input.GetKey("a") || Input.GetKey(KeyCode.LeftArrow) || Input.GetAxis("LeftRightController") < -0.4f) && Input.GetKey("d") == false && cantMoveLeft == false)
			{
				transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
				animator.SetInteger("Anim",1);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,180,0), 7 * Time.deltaTime);
				movingNormal = true;
				CamAnim.SetInteger("Anim",1);

				if(audioRun.isPlaying == false && canJump == true)
				{
					audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
					audioRun.Play();
				}
			}
			else if (canMove4Directions == true && (Input.GetKey("s") == false || Input.GetKey("w") == false) && (Input.GetKey("s") || Input.GetKey("w")))
			{
				if(Input.GetKey("s") == false && Input.GetKey("w") == true)
				{
					transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
					animator.SetInteger("Anim",1);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,-90,0), 15 * Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger("Anim",1);

					if(audioRun.isPlaying == false && canJump == true)
					{
						audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
						audioRun.Play();
					}
				}
				else if(Input.GetKey("s") == true && Input.GetKey("w") == false)
				{
					transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
					animator.SetInteger("Anim",1);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger("Anim",1);

					if(audioRun.isPlaying == false && canJump == true)
					{
						audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
						audioRun.Play();
					}
				}
			}
			else if(Input.GetMouseButton(0))
			{
				// Two-direction mouse steering raycasts 100 units against all layers and moves
				// only when the click is more than 0.7 away in x. With the player at 2, a click at
				// 3 moves right (2.3 > 2); a click at 2.5 leaves the character idle.
				if(canMove4Directions == false)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(ray, out hit, 100))
					{
						
						clickXPos = hit.point.x;
						PlayerXPos = gameObject.transform.position.x;
					}

					if(clickXPos - 0.7 > PlayerXPos && cantMoveRight == false)
					{
						transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
					else if(clickXPos + 0.7 < PlayerXPos && cantMoveLeft == false)
					{
						transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,180,0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
					else if(GetComponent<Rigidbody>().velocity.z > 0.1 && GetComponent<Rigidbody>().velocity.x > 0.1)
					{
						animator.SetInteger("Anim",2);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger("Anim",0);
					}
					else
					{
						animator.SetInteger("Anim",0);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger("Anim",0);
					}
				}
				else
				{
					// Four-direction steering filters the ray by mask. It moves along z only when
					// the click is within 0.2 in x and more than 0.2 away in z. With the player at
					// (1, y, 0) and a hit at (1.1, y, 3), clickDistanceX is 0.1 and clickOffsetZ
					// is -3, so the character moves forward.
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(ray, out hit, 100, mask))
					{
						PlayerXPos = gameObject.transform.position.x;
						clickXPos = hit.point.x;

						// clickDistanceX is the absolute x distance to the click. clickOffsetZ is the player's
						// z minus the hit z, so a negative value means the click is in front (+z).
						clickDistanceX = PlayerXPos - clickXPos;

						if(clickDistanceX < 0)
						{
							clickDistanceX = clickDistanceX * -1;
						}

						clickOffsetZ = gameObject.transform.position.z - hit.point.z;

					}

					if (clickDistanceX < 0.2f && clickOffsetZ < -0.2)
					{

						transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,-90,0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}

					}
					else if (clickDistanceX < 0.2f && clickOffsetZ > 0.2)
					{
						transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}

					}
					else if(clickXPos - 0.2 > PlayerXPos && cantMoveRight == false)
					{
						transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
					else if(clickXPos + 0.2 < PlayerXPos && cantMoveLeft == false)
					{
						transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
						animator.SetInteger("Anim",1);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,180,0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger("Anim",1);

						if(audioRun.isPlaying == false && canJump == true)
						{
							audioRun.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
					else
					{
						animator.SetInteger("Anim",2);
						gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger("Anim",0);
					}
				}
			}
			else if(Input.GetKeyDown("w") || Input.GetKeyDown("s") || Input.GetKeyDown("a") || Input.GetKeyDown("d"))
			{
				animator.SetInteger("Anim",2);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = false;
				CamAnim.SetInteger("Anim",2);
			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = false;
				CamAnim.SetInteger("Anim",0);
			}

		}
		else
		{
			// While not playable, holding a shoot key leaves the pose alone; otherwise the
			// character idles and turns toward yaw 0.
			if(Input.GetKey("q") || Input.GetButton("ShootControllerLeft") || Input.GetButton("ShootControllerRight") || Input.GetKey("e") )
			{

			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,0), 7 * Time.deltaTime);
				movingNormal = true;
			}
				
		}
	}

	/// <summary>
	/// Activates the sphere without clearing CanBePlayed, unlike the right-click path in Update.
	/// </summary>
	public void SuperPower()
	{
		superSphere.SetActive(true);

	}

	/// <summary>
	/// Without are3 this flips CanBePlayed. With are3 the counter goes 0→1→2→0: starting at 0,
	/// three calls give sleeping, sleeping, playable. Each call applies only one Slerp step toward
	/// yaw 90, not the full turn.
	/// </summary>
	public void SwitchStatus()
	{
		if(are3 == false)
		{
			if(CanBePlayed == true)
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(true);
				CanBePlayed = false;
			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(false);
				CanBePlayed = true;
			}
				
		}
		else
		{
			ReihenfolgeBei3++;

			if(ReihenfolgeBei3 > 2)
			{
				ReihenfolgeBei3 = 0;
			}

			if(ReihenfolgeBei3 == 0)
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(false);
				CanBePlayed = true;
			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,90,0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(true);
				CanBePlayed = false;
			}

		}


	}


	/// <summary>
	/// Only while playable. DontJump2 blocks jumping and DontJump3 does not. Inside a collider
	/// named RIGHT, left movement is blocked; inside LEFT, right movement is blocked; any other
	/// name clears both.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if(CanBePlayed == true)
		{

			if(other.tag == "DontJump2" || other.tag == "DontJump3")
			{
				if(other.tag !=  "DontJump3")
				{
					canJump = false;
				}
				if(other.name == "RIGHT")
				{
					cantMoveLeft = true;
				}
				else if(other.name == "LEFT")
				{
					cantMoveRight = true;
				}
				else
				{
					cantMoveLeft = cantMoveRight = false;
				}
			}

			// In 4-direction mode, touched bodies with these tags get their rotation frozen plus
			// one position axis: z while the player moves along x, otherwise x.
			if( (other.gameObject.tag == "Brocken" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" ||  other.gameObject.tag == "UpPicker")  && canMove4Directions == true )
			{

				if(other.gameObject.GetComponent<Rigidbody>())
				{

					if(other.gameObject.tag == "UpPicker")
					{
						if(movingNormal == true)
						{
							other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
						}
						else
						{
							other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
						}
					}
					
					
					// This assignment replaces the UpPicker constraints set just above, because
					// constraints is assigned, not combined.
					if(movingNormal == true)
					{
						other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
						
					}
					else
					{
						other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
					}
					
				}

		}

		}

	}



	/// <summary>
	/// All enter effects are skipped while superSphere is active; a null superSphere lets them run.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{

		if(superSphere == null || superSphere.activeInHierarchy == false)
		{

			// The spring sound plays at a random pitch between 0.9 and 1.2, and only if it is not
			// already playing.
			if(other.gameObject.tag == "Feder")
			{
					if(audioFeder.isPlaying == false)
					{
					audioFeder.pitch = Random.Range(0.9f,1.2f);
					audioFeder.Play();
					}
			}

			// The pickup is consumed and the character is replaced by the DirectionGuy prefab.
			// Destroy is deferred to the end of the frame, so the checks below still run in this
			// call.
			if(other.gameObject.tag == "4Directions" && canMove4Directions == false)
			{
				Destroy(other.gameObject);
				Instantiate(DirectionGuy, gameObject.transform.position, gameObject.transform.rotation);

				Destroy(gameObject);
			}


			// The replacement keeps are3, ReihenfolgeBei3 and dontUsePortal so SwitchStatus
			// cycling and portal use carry over; the SuperFocus swap below copies none of them.
			if (other.gameObject.tag == "SuperPlayer" && CanBePlayed == true)
			{
				
				Destroy(other.gameObject);
				GameObject SuperP = Instantiate(SuperPlayer, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				SuperP.GetComponent<PlayerMove>().are3 = are3;
				SuperP.GetComponent<PlayerMove>().ReihenfolgeBei3 = ReihenfolgeBei3;
				SuperP.GetComponent<PlayerMove>().dontUsePortal = dontUsePortal;
				Destroy(gameObject);
			}
			
			if (other.gameObject.tag == "SuperFocus" && CanBePlayed == true)
			{
				
				Destroy(other.gameObject);
				Instantiate(SuperFocus, gameObject.transform.position, gameObject.transform.rotation);
				Destroy(gameObject);
				
			}

			// Stays false until OnTriggerExit leaves the DontJump trigger.
			if (other.gameObject.tag == "DontJump")
			{
				BigAllowToJump = false;
			}
			
			if(other.gameObject.tag == "Spikes")
			{
				Instantiate( deadPlayer, transform.position, transform.rotation);
				Destroy(gameObject);
			}
			
			// Touching any of these tags counts as landing: canJump returns and a landing sound
			// plays, only on the change from false.
			if(other.gameObject.tag == "Button" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "Feder" || other.gameObject.tag == "UpPicker")
			{
				if(canJump == false )
				{
					canJump = true;

					audioJump.pitch = Random.Range(0.9f,1.1f);
					audioJump.clip = runningClipsNormal[Random.Range(0,runningClipsNormal.Length)];
					audioJump.Play();
				}
			}

			// Finish reloads the current scene.
			if(other.gameObject.tag == "Finish")
			{
				Application.LoadLevel(Application.loadedLevel);
			}

		}		
	}



	void OnTriggerExit (Collider other)
	{

		// Leaving a no-jump zone restores jumping and both movement directions; DontJump3 never
		// blocked jumping, so leaving it restores only the directions.
		if(other.gameObject.tag == "DontJump")
		{
			BigAllowToJump = true;
		}

		if(other.gameObject.tag == "DontJump2" || other.gameObject.tag == "DontJump3")
		{
			if(other.gameObject.tag != "DontJump3")
			{
				canJump = true;
			}
			cantMoveLeft = cantMoveRight = false;
		}

		// The spring sound plays on exit too, again unless it is already playing.
		if(other.gameObject.tag == "Feder")
		{
				if(audioFeder.isPlaying == false)
				{
				audioFeder.pitch = Random.Range(0.9f,1.2f);
				audioFeder.Play();
				}
		}

	}



}
