/*
 * Door timer puzzle. The first triggerDoor call starts the countdown and the credit animation. A
 * second call before the countdown runs out stops it, moves the credit object down and shows
 * dialog 2. If the count reaches zero first, Update releases the CheckPlayer found on checkPlayer
 * and shows dialog 3.
 */
using UnityEngine;

public class EnigmeSecondPlayer : MonoBehaviour {
	private bool timerOn = false;
	/// <summary>
	/// 30 * 60 = 1800 Update calls, 30 seconds at 60 frames per second.
	/// </summary>
	private int nbFrames = 30 * 60;
	private bool isUnlock = false;

	public GameObject checkPlayer;

	private Animator anim;
	public GameObject credit;

	// Use this for initialization
	void Start () {
		this.anim = this.credit.GetComponent<Animator> ();
		this.anim.SetBool ("startCredit", false);
	}
	
	// Update is called once per frame
	void Update () {
		// timerOn stays true after the unlock, so nbFrames keeps falling below zero. isUnlock
		// keeps this block to a single run.
		if (this.nbFrames <= 0 && !this.isUnlock) {
			this.isUnlock = true;
			CheckPlayer checker = (CheckPlayer)this.checkPlayer.GetComponent("CheckPlayer");
			checker.setTimerDown(true);
			this.anim.SetBool("startCredit", false);
			DialogGestion dialog = (DialogGestion)this.GetComponent("DialogGestion");
			dialog.setDialog(3);
		}

		if (this.timerOn) {
			this.nbFrames--;
		}
	}

	public void triggerDoor() {
		if (this.timerOn) {
			// Once the count has gone below zero, later door touches fall through here and do
			// nothing.
			if(this.nbFrames >= 0) {
				this.timerOn = false;
				this.anim.SetBool("startCredit", false);
				this.credit.transform.position = new Vector3(this.credit.transform.position.x, -26, this.credit.transform.position.z);
				DialogGestion dialog = (DialogGestion)this.GetComponent("DialogGestion");
				dialog.setDialog(2);
				this.nbFrames = 30 * 60;
			}
		} else {
			this.timerOn = true;
			this.anim.SetBool("startCredit", true);
			this.nbFrames = 30 * 60;
		}
	}
}
