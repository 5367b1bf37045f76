/*
 * Audio and start-screen controller. Start loads four music clips and five effect clips from
 * Resources and plays the first track; playSound maps a name onto one of the two lists. The first
 * Return press moves the camera to x -40.75 and, after a countdown, returns it to x 0. Progression
 * is a counter that other scripts read and raise to gate dialogs.
 */
using UnityEngine;

/// <summary>
/// Start reads two AudioSource components by index, so the object needs at least two of them. The
/// attribute ensures only one.
/// </summary>
[RequireComponent(typeof(AudioSource))] 
public class MasterGlobal : MonoBehaviour {

	private AudioSource audioSource;
	private AudioSource audioSource2;
	private AudioClip[] audioClips;
	private AudioClip[] audioSounds;
	private AudioClip oldClip;

	/// <summary>
	/// Starts at 1. SpawnBoss, the bikini trigger, TriggerText1 and a boss collision each raise it
	/// by one, and TriggerCamera compares it with 1, 2, 3 and 5.
	/// </summary>
	private int progression = 1;
	private int timer = 30*6;

	private bool isStart = false;
	private bool onTimer = false;

	public GameObject cam;

	// Use this for initialization
	void Start () {
		this.audioSource = GetComponents<AudioSource>()[0];
		this.audioSource2 = GetComponents<AudioSource>()[1];

		this.audioClips = new AudioClip[] { Resources.Load("Ambler") as AudioClip,
											Resources.Load("8bit Dungeon Boss") as AudioClip, 
											Resources.Load("Video Dungeon Crawl") as AudioClip,
											Resources.Load("Aurea Carmina") as AudioClip};

		this.audioSounds = new AudioClip[] { Resources.Load("Jump") as AudioClip,
											 Resources.Load("TP") as AudioClip,
											 Resources.Load("Pickup_object") as AudioClip,
											 Resources.Load("warpzone") as AudioClip,
											 Resources.Load("Respawn") as AudioClip};

		this.audioSource.clip = this.audioClips [0];
		this.audioSource.Play ();
		this.oldClip = this.audioSource.clip;
	}
	
	// Update is called once per frame
	void Update () {

		// This is checked before the decrement below. Because the press frame already counts down
		// once, the camera returns 180 frames after Return is pressed.
		if (this.onTimer && this.timer <= 0) {
			this.cam.transform.position = new Vector3(0, this.cam.transform.position.y, this.cam.transform.position.z);
			this.onTimer = false;
		}

		// GetKey is true on every frame the key is held, so isStart limits this to the first
		// press.
		if (Input.GetKey(KeyCode.Return) && !isStart) {
			this.isStart = true;
			this.cam.transform.position = new Vector3(-40.75f, this.cam.transform.position.y, this.cam.transform.position.z);
			this.onTimer = true;
		}

		if (this.onTimer) {
			this.timer--;
		}
	}

	public void increaseProgression() {
		this.progression++;
	}

	public int getProgression() {
		return this.progression;
	}

	/// <summary>
	/// Music names change only audioSource, and music restarts only when its clip really changed.
	/// Effect names play their clip on audioSource2.
	/// </summary>
	public void playSound(string soundName) {
		switch (soundName) {
			case "foret":
				this.audioSource.clip = this.audioClips[0];
				break;
			case "dongeon":
				this.audioSource.clip = this.audioClips[1];
				Debug.Log("test");
				break;
			case "noir":
				this.audioSource.clip = this.audioClips[2];
				break;
			case "end":
				this.audioSource.clip = this.audioClips[3];
				break;
			case "jump":
				this.audioSource2.clip = this.audioSounds[0];
				this.audioSource2.Play ();
				break;
			case "tp":
				this.audioSource2.clip = this.audioSounds[1];
				this.audioSource2.Play ();
				break;
			case "bikini":
				this.audioSource2.clip = this.audioSounds[2];
				this.audioSource2.Play ();
				break;
			case "warp":
				this.audioSource2.clip = this.audioSounds[3];
				this.audioSource2.Play ();
				break;
			case "respawn":
				this.audioSource2.clip = this.audioSounds[4];
				this.audioSource2.Play ();
				break;
			default:
				break;
		}

		// Effect names leave audioSource.clip unchanged, so the music goes on. An unknown name
		// falls to default and changes nothing.
		if (this.oldClip != this.audioSource.clip) {
			this.audioSource.Play ();
		}

		this.oldClip = this.audioSource.clip;
	}


}
