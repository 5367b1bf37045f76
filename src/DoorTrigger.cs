using UnityEngine;

public class DoorTrigger : MonoBehaviour {

	private EnigmeSecondPlayer master;

	// Use this for initialization
	void Start () {
		// Expects a scene object named "Master" that carries EnigmeSecondPlayer.
		this.master = (EnigmeSecondPlayer)GameObject.Find("Master").GetComponent("EnigmeSecondPlayer");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// Only the red player, matched by object name, triggers the door.
		if (coll.gameObject.name == "RedPlayer") {
			this.master.triggerDoor();
		}
	}
}
