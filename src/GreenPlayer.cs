/*
 * Green player built on Player. When allowed to move, it reads the "HorizontalPlayer2" axis and
 * runs the shared movement. On Fire1 it teleports one unit behind the side the red player faces
 * and plays the "tp" sound. Touching a Border trigger pushes it half its collider width away from
 * that border.
 */
using UnityEngine;

public class GreenPlayer : Player {
	/// <summary>
	/// Starts false, so green stands still until setCanMove(true) is called; CheckPlayer does that.
	/// </summary>
	private bool _canMove;
	private GameObject redObject;
	private RedPlayer redPlayer;

	private bool _animTPStart = false;
	private bool _animTPEnd = false;
	private int _animTPTimer = 8;

	// Use this for initialization
	void Start () {
		base.Start();
		this.redObject = GameObject.Find ("RedPlayer");
		this.redPlayer = (RedPlayer)this.redObject.GetComponent ("RedPlayer");

		this._facingRight = false;
		this._animTPEnd = false;
		this._animTPStart = false;
	}

	// Update is called once per frame
	void Update () {
		if (this._canMove) {
			this._moveX = Input.GetAxisRaw ("HorizontalPlayer2");
			this._moveY = this._rigidBody.velocity.y;
		}
		
		base.Update ();
		// The animator's teleport flag, set on a teleport frame, is cleared on the next one.
		this._anim.SetBool("tp", this._animTPStart);

		if (Input.GetButtonDown ("Fire1")) {
			if(this._canMove) {
				this._animTPStart = true;
				this._anim.SetBool("tp", this._animTPStart);
				this.transform.position = redObject.transform.position;
				Vector3 pos = this.transform.position;
				// Example: red at x 4 facing right puts green at x 3, raised by 0.05; facing left
				// puts it at x 5.
				if (this.redPlayer.isFacingRight) {
					pos.x = pos.x - 1;
				} else {
					pos.x = pos.x + 1;
				}
				pos.y = pos.y + 0.05f;
				this.transform.position = pos;
				this._animTPStart = false;
				((MasterGlobal)GameObject.Find("Master").GetComponent ("MasterGlobal")).playSound("tp");
			}
		}
	}

	public void OnTriggerEnter2D(Collider2D col) 
	{

		// The base handler is a coroutine, so it must go through StartCoroutine. Calling it
		// directly would only create the iterator and run none of its body.
		StartCoroutine(base.OnTriggerEnter2D (col));
		

		if (col.gameObject.tag == "Border") {
			if (this.transform.position.x > col.transform.position.x) {
				this.transform.position = new Vector3(this.transform.position.x + this.collider2D.bounds.size.x / 2, this.transform.position.y, this.transform.position.z);
			} else {
				this.transform.position = new Vector3(this.transform.position.x - this.collider2D.bounds.size.x / 2, this.transform.position.y, this.transform.position.z);
			}
		}

	}

	public void setCanMove(bool canMove) {
		this._canMove = canMove;
	}

	public bool getCanMove() {
		return this._canMove;
	}

}
