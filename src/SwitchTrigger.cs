/*
 * Pressure switch. Any object tagged "Player" that enters adds one to the EnigmeSwitch count on
 * "Master" and lowers the switch by 0.1. Leaving subtracts one and raises it back.
 */
using UnityEngine;

public class SwitchTrigger : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Player") {
			EnigmeSwitch enigme = (EnigmeSwitch)GameObject.Find("Master").GetComponent("EnigmeSwitch");

			// Enter and exit must pair up, or the count stops matching the players standing on the
			// switch.
			enigme.setSwitchPushed(1);
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.1f, transform.position.z);
		}
	}	

	void OnTriggerExit2D(Collider2D coll) {
		if (coll.gameObject.tag == "Player") {
			EnigmeSwitch enigme = (EnigmeSwitch)GameObject.Find("Master").GetComponent("EnigmeSwitch");
			
			enigme.setSwitchPushed(-1);
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
		}
	}
}
