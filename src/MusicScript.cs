/*
 * Keeps one background music source alive across scene loads and moves it to the main camera each
 * frame. It polls the "Music" PlayerPrefs key every frame, so a setting changed elsewhere takes
 * effect on the next Update.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {
    bool musicOn;
    AudioSource audioTrack;

    bool appPaused;

    public float volumeValue = 0.2f;

    void Awake()
    {
        //La musica se guarda en la memoria
        DontDestroyOnLoad(transform.gameObject);
    }

	void Start () {
        //Obtenemos el audiosource y stablecemos volumen
		audioTrack = GetComponent<AudioSource>().audio;
        audioTrack.volume = volumeValue;
        
        //Check current music status
        if (PlayerPrefs.HasKey("Music"))
        {
            // A stored 1 means on and any other value means off. With no key yet, musicOn is set
            // true but Play is not called.
            if(PlayerPrefs.GetInt("Music") == 1){
                musicOn = true;
                audioTrack.Play();
            }
            else
            {
                musicOn = false;
                audioTrack.Stop();
            }
        }else
        {
            musicOn = true;
        }
	    
	}
	
    void OnApplicationPause(bool pauseStatus)
    {
        appPaused = pauseStatus;
    }

	void Update () {

        //Colocamos el nivel de la música
        transform.position = Camera.main.transform.position;
        
        
        if (PlayerPrefs.HasKey("Music"))
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                if (audioTrack.isPlaying) {
                    audioTrack.Stop();
                    musicOn = false;
                }
            }
            else
            {
                // musicOn keeps Play from being called every frame, which would restart the track.
                if (!musicOn)
                {
                    audioTrack.Play();
                    musicOn = true;
                }
            }
        }

        // While the application is paused, the volume is forced to zero. Otherwise volumeValue is
        // reapplied every frame.
        if (appPaused)
        {
            audioTrack.volume = 0;
        }
        else
        {
            audioTrack.volume = volumeValue;
        }
	}
}
