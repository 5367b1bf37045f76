using UnityEngine;

public class SpawnBoss : MonoBehaviour {
	private bool isSpawn = false;

	public GameObject boss;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The boss spawns once: later calls do nothing.
	/// </summary>
	public void spawnBoss() {
		if(!this.isSpawn){
			this.isSpawn = true;
			// The boss is moved to y = -2.2 and keeps its x and z.
			boss.transform.position = new Vector3(boss.transform.position.x, -2.2f, boss.transform.position.z);
			MasterGlobal master = (MasterGlobal)GetComponent("MasterGlobal");
			master.increaseProgression();
		}
	}
}
