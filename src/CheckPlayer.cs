/*
 * When timerDown is set, this waits each frame until both the red and green players stand strictly
 * between the two wall objects on x. Then it lets green move again, turns it to face right and
 * destroys its own game object, so the release happens once.
 */
using UnityEngine;

public class CheckPlayer : MonoBehaviour {

	public GreenPlayer green;
	public RedPlayer red;

	public GameObject leftWall;
	public GameObject rightWall;
	/// <summary>
	/// Changed only through setTimerDown; while it is false, Update does nothing.
	/// </summary>
	private bool timerDown = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (this.timerDown) {

			Transform greenTransform = this.green.transform;
			Transform redTransform = this.red.transform;
			Transform rightWallTransform = this.rightWall.transform;
			Transform leftWallTransform = this.leftWall.transform;

			if (redTransform.position.x < rightWallTransform.position.x &&
			    redTransform.position.x > leftWallTransform.position.x) {

				if(greenTransform.position.x < rightWallTransform.position.x &&
				   greenTransform.position.x > leftWallTransform.position.x) {

					green.setCanMove(true);
					green.isFacingRight = true;
					greenTransform.rotation = new Quaternion(0, 0, 0, 0);

					Destroy(this.gameObject);
				}

			}
		}
	}

	public void setTimerDown(bool timerDown) {
		this.timerDown = timerDown;
	}

	public bool getTimerDown() {
		return this.timerDown;
	}
}
