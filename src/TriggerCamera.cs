/*
 * Sits on the red player and drives screen changes and story events. At a Border trigger, if green
 * is at most 2 units ahead of red or cannot move yet, the camera moves 20.5 units toward the
 * border and red is placed one unit past it. Both respawn points are set there and a movable green
 * is brought along; otherwise red is pushed back. Named triggers and boss collisions read
 * MasterGlobal's progression to show dialogs, and the last boss collision starts the countdown to
 * the ending scene.
 */
using UnityEngine;

public class TriggerCamera : MonoBehaviour {
	public Camera cam;

	public GameObject playerGreen;

	private RedPlayer playerRedModule;

	private GreenPlayer playerGreenModule;
	
	private bool isCollided = false;

	/// <summary>
	/// Makes the bikini pickup run once for this component.
	/// </summary>
	private bool isBikiniUnlocked  = false;

	public GameObject Master;

	private bool timerOn = false;
	private int timer;

	// Use this for initialization
	void Start () {
		playerRedModule = (RedPlayer)GetComponent("RedPlayer");
		playerGreenModule = (GreenPlayer)playerGreen.GetComponent("GreenPlayer");
	}
	
	// Update is called once per frame
	void Update () {
		// While red is on the ground it passes through green. In the air the two collide again, so
		// red can land on green.
		if (playerRedModule.isOnTheGround) {
			Physics2D.IgnoreCollision(playerGreen.collider2D, collider2D, true);
		} else {
			Physics2D.IgnoreCollision(playerGreen.collider2D, collider2D, false);
		}


		// This is checked before the decrement, so the ending runs on the Update after timer
		// reaches zero, the 301st after a start of 300.
		if (this.timer <= 0 && this.timerOn) {

			this.cam.transform.position = new Vector3(106f, this.cam.transform.position.y, this.cam.transform.position.z);

			this.transform.position = new Vector3(98.42204f, -2.389974f, 0f);

			this.playerGreen.transform.position = new Vector3(97.3784f, -2.433072f, 0);

			GameObject boss = GameObject.Find("Boss");
			boss.transform.rotation = new Quaternion(0, 180, 0, 0);
			boss.transform.position = new Vector3(99.89169f, -2.11453f, 0f);

			GameObject credits = GameObject.Find("realcredits");
			Animator anim = credits.GetComponent<Animator>();

			anim.SetBool("creditFinal", true);
			((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("end");
			// Turning timerOn off stops both this block and the countdown, until another boss
			// collision at progression 5 starts them again.
			this.timerOn = false;

		}



		if (this.timerOn) {
			this.timer--;
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Border") {
			// Example: green at x 12 and red at x 10 gives 2, which passes, while green at 12.5
			// fails. Green behind red gives a negative difference and passes too.
			if(this.playerGreenModule.transform.position.x - this.playerRedModule.transform.position.x <= 2f || !playerGreenModule.getCanMove()) {
				// A border right of the camera centre means moving one screen right; otherwise one
				// screen left.
				if (coll.gameObject.transform.position.x > cam.transform.position.x) {
					cam.transform.position = new Vector3(cam.transform.position.x + 20.5f, cam.transform.position.y, cam.transform.position.z);
					transform.position = new Vector3(coll.transform.position.x + 1, transform.position.y, transform.position.z);

					
					this.playerRedModule.setRespawnPosition(transform.position);
						playerGreenModule.setRespawnPosition(transform.position);
					if(playerGreenModule.getCanMove()) {
						playerGreenModule.setRespawnPosition(transform.position);
						this.playerGreen.transform.position = new Vector3(coll.transform.position.x + 1, transform.position.y, transform.position.z);
					}
				} else {
					cam.transform.position = new Vector3(cam.transform.position.x - 20.5f, cam.transform.position.y, cam.transform.position.z);
				     transform.position = new Vector3(coll.transform.position.x - 1, transform.position.y, transform.position.z);
				
					this.playerRedModule.setRespawnPosition(transform.position);
						playerGreenModule.setRespawnPosition(transform.position);
					
					
					if(playerGreenModule.getCanMove()) {
						playerGreenModule.setRespawnPosition(transform.position);
						this.playerGreen.transform.position = new Vector3(coll.transform.position.x - 1, transform.position.y, transform.position.z);
					}
				}
			} else {
				if(transform.position.x > coll.transform.position.x) {
					// Pushed right by half its scale when on the border's right side, or one unit
					// left otherwise.
					transform.position = new Vector3(transform.position.x + transform.localScale.x / 2, transform.position.y, transform.position.z);
				} else {
					transform.position = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
				}
			}
		}

		if (coll.gameObject.name == "TriggerText1") {
			MasterGlobal masterGlobal = (MasterGlobal)Master.GetComponent ("MasterGlobal");
			// Progression is read once into a local. Raising it in the first branch therefore does
			// not also run the progression-2 branch in the same call.
			int progression = masterGlobal.getProgression();
			if(progression == 1) {
				DialogGestion dialog = (DialogGestion)Master.GetComponent("DialogGestion");
				dialog.setDialog(1);
				masterGlobal.increaseProgression();
			}
			if(progression == 2) {
				DialogGestion dialog = (DialogGestion)Master.GetComponent("DialogGestion");
				// deleteDialog ignores its argument and fades out whichever dialog is showing.
				dialog.deleteDialog(3);
			} 
			if(progression == 3) {
				DialogGestion dialog = (DialogGestion)Master.GetComponent("DialogGestion");
				dialog.setDialog(4);
			}
		}

		if (coll.gameObject.name == "TriggerBikini") {
			Debug.Log ("BIKINI");
			if(!this.isBikiniUnlocked) {
				((MasterGlobal)Master.GetComponent("MasterGlobal")).increaseProgression();
				this.isBikiniUnlocked = true;
				GameObject bikini = GameObject.Find("bikini");
				Destroy(bikini);
				((DialogGestion)Master.GetComponent("DialogGestion")).setDialog(7);

				((MasterGlobal)GameObject.Find("Master").GetComponent("MasterGlobal")).playSound("bikini");
			}
		}
	}


	void OnCollisionEnter2D(Collision2D coll) 
	{
		if (coll.gameObject.name == "GreenPlayer") {
			// Red's bottom is compared with green's top lowered by 0.5; for example, a green top
			// of 1.0 gives a threshold of 0.5. A lower contact stops the pair colliding until
			// Update sets it again.
			float yRed = transform.position.y - collider2D.bounds.size.y / 2;
			float yGreen = coll.transform.position.y + coll.gameObject.collider2D.bounds.size.y / 2;
			yGreen -= 0.5f;
			Debug.Log(collider2D.bounds.size.y);
			Debug.Log(coll.gameObject.collider2D.bounds.size.y);

			Debug.Log(yRed);
			Debug.Log(yGreen);

			if (yRed >= yGreen) {
				playerRedModule.isOnTheOtherPlayer = true;
			} else {
				Physics2D.IgnoreCollision(playerGreen.collider2D, collider2D, true);
			}
		}

		if (coll.gameObject.name == "Boss") {
			MasterGlobal masterGlobal = (MasterGlobal)Master.GetComponent ("MasterGlobal");
			int progression = masterGlobal.getProgression();
			Debug.Log("Progression = "+progression);
			// At progression 3 the boss shows dialog 5 and raises it to 4. At 5 it shows dialog 6
			// and starts the ending countdown, and at 4 it does nothing.
			if(progression == 3) {
				((DialogGestion)Master.GetComponent("DialogGestion")).setDialog(5);
				masterGlobal.increaseProgression();
			}
			if(progression == 5) {
				((DialogGestion)Master.GetComponent("DialogGestion")).setDialog(6);
				Animator anim = GameObject.Find("Boss").GetComponentInChildren<Animator>();
				anim.SetBool("isBikini", true);
				// 5 × 60 = 300 Update calls, following the frame counts used elsewhere.
				this.timer = 5 * 60;
				this.timerOn = true;
				
			}
		}
	}

	void OnCollisionExit2D(Collision2D coll) {
		if (coll.gameObject.name == "GreenPlayer") {
			if (playerRedModule.isOnTheOtherPlayer) {
				playerRedModule.isOnTheOtherPlayer = false;
			} 
		}
	}
}
