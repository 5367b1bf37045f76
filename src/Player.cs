/*
 * Shared 2D platformer movement. Subclasses fill _moveX and then call Update, which turns the
 * transform toward the input. While on the ground or on the other player, Update sets velocity
 * directly; in the air it adds force only when input changed or horizontal speed is zero.
 * Collision callbacks keep the ground flag. The trigger coroutine switches music at camera edges,
 * respawns on TriggerDeath and runs the red player's warp, which calls SpawnBoss.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	protected float _moveX;
	protected float _moveY;
	/// <summary>
	/// Set only on grounded frames, so in the air it holds the input from the moment the player
	/// left support.
	/// </summary>
	protected float _prevMove;
	protected Rigidbody2D _rigidBody;
	protected bool _facingRight;
	protected bool _onTheGround;
	protected bool _onTheOtherPlayer;
	protected Animator _anim;

	public GameObject Master;

	public int speed = 7;
	public float speedModifier = 2.5f;

	private Vector3 respawnPosition = Vector3.zero;


	// Use this for initialization
	protected void Start () {
		this._facingRight = true;
		this._onTheGround = false;
		this._onTheOtherPlayer = false;
		this._rigidBody = this.rigidbody2D;
		this._rigidBody.gravityScale = 6f;
		this._anim = GetComponentInChildren<Animator>();

	}

	// Update is called once per frame
	protected void Update () {

		this._anim.SetFloat ("move", Mathf.Abs (this._moveX));

		// Zero input keeps the current facing.
		if (this._moveX < 0 && this._facingRight) {
			this._facingRight = false;
			transform.rotation = new Quaternion(0, 180, 0, 0);
		} else if (this._moveX > 0 && !this._facingRight) {
			this._facingRight = true;
			transform.rotation = new Quaternion(0, 0, 0, 0);
		}

		if (this._onTheGround || this._onTheOtherPlayer) {
			this._moveY = this._rigidBody.velocity.y;
			this.move (this._moveX, this._moveY);
			this._prevMove = this._moveX;
		} else if (
			(this._moveX == -this._prevMove && this._prevMove != 0) || 
			this._moveX != this._prevMove ||
			this._rigidBody.velocity.x == 0) 
		{
			// Air force is added when input differs from the last grounded input or when
			// horizontal speed is zero. Example: after running right (prevMove 1) and still
			// holding right with speed left, nothing is added.
			this.airMove(this._moveX, 0);
		}
		// A squared speed above 499 means a speed above about 22.3. That frame's velocity is
		// halved, for example 30 becomes 15.
		if (this._rigidBody.velocity.sqrMagnitude > 499f) {
			this._rigidBody.velocity *= 0.5f;
		}
	}

	protected void move(float moveX, float moveY) {
		// The vertical speed passed in comes from the rigidbody, so walking does not cancel a fall
		// or a jump.
		this._rigidBody.velocity = new Vector2 (this.speed * moveX, moveY);
	}

	protected void airMove(float moveX, float moveY) {
		// Force is horizontal only; with the defaults it is 7 × 2.5 = 17.5 per unit of input.
		this._rigidBody.AddForce (new Vector2(this.speed * this.speedModifier * moveX, moveY));
	}

	public void OnCollisionEnter2D(Collision2D col) 
	{
		// Local position plus half the local scale is used as each object's top. Ground counts
		// only if its top is not above the player's top.
		if (col.transform.localPosition.y + col.transform.localScale.y / 2 <= transform.localPosition.y + transform.localScale.y / 2) {
			if (col.gameObject.tag == "Ground") {
				this._onTheGround = true;
			}
		}
	}

	public void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "Ground") {
			float yPlayer = transform.localPosition.y + transform.localScale.y / 2;
			float yGround = col.transform.localPosition.y + col.transform.localScale.y / 2;
			// Lowering the ground's top by 0.1 clears the flag when the player's top is level with
			// or up to 0.1 below it. Exits from ground that reaches higher keep the flag set.
			yGround -= 0.1f;
			if(yPlayer >= yGround) {
				this._onTheGround = false;
			}
		}
	}

	/// <summary>
	/// Returns IEnumerator so the warp can wait one second between its steps.
	/// </summary>
	public IEnumerator OnTriggerEnter2D(Collider2D coll) 
	{
		// For each camera-edge trigger, the side of the trigger the player is on after entering
		// picks the track. For example, right of edgeCamLeftCastle plays "dongeon".
		if(coll.name == "edgeCamLeftCastle") {

			if (transform.position.x > coll.transform.position.x) {
				Debug.Log("dongeon");
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("dongeon");
			} else {
				Debug.Log("foret");
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("foret");
			}
		}

		if (coll.name == "edgeCamWall") {
			if(transform.position.x > coll.transform.position.x) {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("foret");
			} else {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("noir");
			}
		}

		if (coll.name == "edgeCamMenuLeft") {
			if(transform.position.x > coll.transform.position.x) {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("foret");
			} else {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("noir");
			}
			
		}

		if (coll.name == "edgeCamMenuRight") {
			if(transform.position.x > coll.transform.position.x) {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("noir");
			} else {
				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("foret");
			}
			
		}

		if (coll.name == "TriggerDeath") {
			Debug.Log("position : "+this.respawnPosition);
			// respawnPosition stays Vector3.zero until TriggerCamera sets it at a screen border.
			transform.position = this.respawnPosition;

			((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("respawn");
		}

		if (coll.name == "Warp") {
			Debug.Log("Warp : "+this.name);
			// Only the red player runs the warp; green entering Warp does nothing here.
			if(this.name == "RedPlayer") {
				GameObject warp2 = GameObject.Find("warp2");
				GameObject warp3 = GameObject.Find("warp3");
				Animator animWarp2 = warp2.GetComponent<Animator>();
				Animator animWarp3 = warp3.GetComponent<Animator>();

				//timer
				animWarp2.SetBool("warped", true);
				animWarp3.SetBool("warped", true);
				// Both warp animations keep their flag set for one second before it is cleared.
				yield return new WaitForSeconds(1);
				animWarp2.SetBool("warped", false);
				animWarp3.SetBool("warped", false);

				GameObject cam = GameObject.Find("MainCamera");

				// Red goes to the origin, green one unit left of it and the camera back to x 0.
				// Then the boss is placed, and SpawnBoss ignores repeated calls.
				transform.position = Vector3.zero;
				cam.transform.position = new Vector3(0, cam.transform.position.y, cam.transform.position.z);

				GameObject green = GameObject.Find("GreenPlayer");
				green.transform.position = new Vector3(-1, 0, 0);

				SpawnBoss boss = (SpawnBoss)this.Master.GetComponent("SpawnBoss");
				boss.spawnBoss();

					((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("warp");
				}
			}
	}

	public void setRespawnPosition(Vector3 position) {
		this.respawnPosition = position;
	}		

	public float getPrevMove() 
	{
		return this._prevMove;
	}

	public bool isFacingRight
	{
		get { return this._facingRight; }
		set { _facingRight = value; }
	}

	public bool isOnTheGround
	{
		get { return _onTheGround; }
		set { _onTheGround = value; }
	}

	public bool isOnTheOtherPlayer {
		get { return _onTheOtherPlayer; }
		set { _onTheOtherPlayer = value; }
	}
}
