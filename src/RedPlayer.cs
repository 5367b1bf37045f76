/*
 * Red player reads "HorizontalPlayer1" and "Jump", runs the shared movement, and jumps only when
 * it stands on ground or on green. _canJump is rearmed only while supported with the jump input
 * released, so holding the button gives one jump.
 */
using UnityEngine;

public class RedPlayer : Player {
	public int jumpSpeed = 20;
	private float _jumpMove;
	private bool _canJump;
	
	private float _tempMove;

	private GameObject _green;

	// Use this for initialization
	public void Start () {
		base.Start ();
		this._canJump = true;
		this._green = GameObject.Find("GreenPlayer");
	}
	
	// Update is called once per frame
	public void Update () {
		this._moveX = Input.GetAxisRaw ("HorizontalPlayer1");
		this._jumpMove = Input.GetAxisRaw ("Jump");
		base.Update ();

		if (this._onTheGround || this._onTheOtherPlayer) {
			if (this._jumpMove == 0) {
				this._canJump = true;
			}
		}

		if (this._canJump) {
			if (this._onTheGround || this._onTheOtherPlayer) {
				if (this._jumpMove > 0) {
					this.jump();
				}
			}
		}

		this._anim.SetBool ("jump", !this._onTheGround && !this._onTheOtherPlayer);
	}
	
	private void jump() {
		this._rigidBody.velocity = new Vector2(this._rigidBody.velocity.x, this.jumpSpeed);
		this._canJump = false;
		// Cleared here because otherwise leaving green is noticed only by TriggerCamera's
		// collision exit.
		this._onTheOtherPlayer = false;
		((MasterGlobal)GameObject.Find("Master").GetComponent ("MasterGlobal")).playSound("jump");
	}

	public bool getCanJump() {
		return this._canJump;
	}
}
