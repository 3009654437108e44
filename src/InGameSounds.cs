/*
 * Plays a one-shot or looping sound whose volume follows the Sound preference. Unless newScreen is
 * set, it also mutes while the player's game is paused, done or over. A played sound destroys its
 * own object once the AudioSource stops, unless dontDestroy is set.
 */
using UnityEngine;

public class InGameSounds : MonoBehaviour {
	public float volumeValue = 1f;

	public bool isWithCamera;

	private AudioSource audioTrack;
	private bool played;
	public bool dontDestroy;
	public bool isLoop;
	private GameObject container;
	public bool newScreen;

	public GameObject player;

	void Awake () {

	}
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = volumeValue;
		if (isLoop) {
			GetComponent<AudioSource>().loop = true;
		}
		if (isWithCamera) {
			transform.parent = Camera.main.transform;
		}
		player = GameObject.Find("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (isWithCamera) {
			transform.position = Camera.main.transform.position;
		}

		// Volume is recomputed every frame, so muting on pause or a settings change takes effect
		// without restarting the clip.
		if (PlayerPrefs.GetInt("Sound") == 1) {
			if (!newScreen) {
				if(player.GetComponent<PlayerControlScript>().gamePaused || player.GetComponent<PlayerControlScript>().gameDone || player.GetComponent<PlayerControlScript>().gameOver) {
					GetComponent<AudioSource>().volume = 0f;
				} else {
					GetComponent<AudioSource>().volume = volumeValue;
				}
			} else {
				GetComponent<AudioSource>().volume = volumeValue;
			}



		} else {
			GetComponent<AudioSource>().volume = 0f;
		}



		if (played) {
			if (!GetComponent<AudioSource>().isPlaying) {
				if(!dontDestroy) {
					Destroy(transform.gameObject);
				}
			}
		}
	}

	public void PlaySound() {
		// With no Sound key saved yet, nothing plays and the object is kept.
		if(PlayerPrefs.HasKey("Sound")) {
			if (PlayerPrefs.GetInt("Sound") == 1) {
				GetComponent<AudioSource>().Play();
				played = true;
			} else {
				if(!dontDestroy) {
					Destroy(transform.gameObject);
				}
			}
		}
	}
}
