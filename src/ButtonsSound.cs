/*
 * Plays an AudioSource that survives scene loads and can follow the main camera. It applies the
 * Sound preference every frame and destroys itself once a played clip ends, unless dontDestroy is
 * set.
 */
using UnityEngine;

public class ButtonsSound : MonoBehaviour {

	public bool isWithCamera;
	AudioSource audioTrack;
	bool played = false;
	public float volumeValue = 1;
	public bool dontDestroy;
	public bool isLoop;
	GameObject container;
	public bool newScreen;
	
	void Awake() 
	{
		DontDestroyOnLoad(transform.gameObject);
	}


	// Use this for initialization
	void Start () {

		//SetVolume
		GetComponent<AudioSource>().volume = volumeValue;

		//loop or not loop
		if(isLoop == true)
		{
			GetComponent<AudioSource>().loop = true;
		}

		if(isWithCamera == true)
		{
			transform.parent = Camera.main.transform;
		
		}
	}
	

	void Update () {
		if(isWithCamera == true)
		{
			transform.position = Camera.main.transform.position;
		}

		// Any value other than 1 mutes the source, including a missing key, which GetInt reads as
		// 0.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			GetComponent<AudioSource>().volume = volumeValue;
		}
		else
		{
			GetComponent<AudioSource>().volume = 0;
		}


		// played is set only in PlaySound, so self-destruction waits until a PlaySound call has
		// actually started the clip.
		if(played == true && GetComponent<AudioSource>().isPlaying == false)
		{

			if(dontDestroy == false)
			{
				Destroy (transform.gameObject);
			}
		}
	
	}

	public void PlaySound()
	{
		// Without a saved Sound key, nothing plays and the object stays alive.
		if(PlayerPrefs.HasKey("Sound"))
		{

		 	if(PlayerPrefs.GetInt("Sound") == 1)
			{
				GetComponent<AudioSource>().Play();
			
			
				if(GetComponent<AudioSource>().isPlaying)
				{
					played = true;
				}
			}
			else
			{
				if(dontDestroy == false)
				{
					Destroy (transform.gameObject);
				}

			}
		}
	}
}
