/*
 * Counts how many switches are held down through setSwitchPushed. While two are held, a 180-frame
 * window is refreshed each frame. If both are released before it runs out, the door and three
 * other named scene objects are destroyed.
 */
using UnityEngine;

public class EnigmeSwitch : MonoBehaviour {
	private int _nbSwitchPushed;
	private int nbFrames = 30 * 6;
	private bool timerOn = false;


	// Use this for initialization
	void Start () {
		_nbSwitchPushed = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (this.timerOn) {
			this.nbFrames--;
			Debug.Log("NbFrames = "+this.nbFrames);
		}

		// When the window runs out it closes, and the count is reset for the next pair of presses.
		if (this.nbFrames <= 0) {
			this.timerOn = false;
			this.nbFrames = 30 *6;
		}

		if (this._nbSwitchPushed == 2) {
			this.timerOn = true;
			this.nbFrames = 30 * 6;
		}

		if (this._nbSwitchPushed == 0 && this.timerOn) {
			GameObject door = GameObject.Find("door");
			GameObject fondToDelete = GameObject.Find("FondToDelete");
			GameObject binaire1 = GameObject.Find("binaire1");
			GameObject binaire2 = GameObject.Find("binaire2");
			Destroy(door);
			Destroy(fondToDelete);
			Destroy(binaire1);
			Destroy(binaire2);
		}
	}

	public void setSwitchPushed(int pushed) {
		this._nbSwitchPushed += pushed;
	}

}
