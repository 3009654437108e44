/*
 * Runs the title menu: each frame it casts a ray from the mouse, marks which button's tag was hit,
 * swaps pressed and released sprites for hover feedback, and acts when Fire1 is released over a
 * hit button. Play opens a level-select prefab and destroys this menu object; options opens an
 * options screen whose music and sound toggles are read from and written to PlayerPrefs as 0 or 1.
 * Option and yes/no buttons count only while their screen object exists. Most actions spawn a
 * click-sound prefab under the main camera.
 */
using UnityEngine;

public class TitleScreenScript : MonoBehaviour {
	
	Camera mainCamera;
	GameObject playButton;
	bool playHit = false;
	Sprite playDown, playUp;
	
	GameObject optionsButton;
	bool optionsHit = false;
	Sprite optionsDown, optionsUp;
	
	GameObject facebookButton;
	bool facebookHit = false;
	Sprite facebookDown, facebookUp;
	
	GameObject optionsScreen;
	
	GameObject musicButton;
	bool musicHit = false;
	Sprite musicDown, musicUp;
	
	GameObject soundButton;
	bool soundHit = false;
	Sprite soundDown, soundUp;
	
	GameObject closeOptionsButton;
	bool closeOptionsHit = false;
	Sprite closeOptionsDown, closeOptionsUp;
	
	GameObject exitScreen;
	
	GameObject yesButton;
	bool yesHit = false;
	Sprite yesDown, yesUp;
	
	GameObject noButton;
	bool noHit = false;
	Sprite noDown, noUp;
	
	int musicOn;
	int soundOn;
	
	/// <summary>
	/// Scale applied to both the level-select and options prefabs once they are parented to the
	/// camera.
	/// </summary>
	float optionsScreenScale = 0.1378683f;
	
	public string titleScreenAdmobID = "ca-app-pub-0000000000000000/0000000000";

	GameObject levelSelect;

	GameObject buttonSound;

	GameObject adManager;
	
	// Use this for initialization
	void Start () {

		// Resets the time scale to 1 so the menu runs at normal speed whatever value it was left
		// at.
		Time.timeScale = 1;
		mainCamera = Camera.main;
		
		playButton = GameObject.Find("PlayButton").gameObject;
		optionsButton = GameObject.Find("OptionsButton").gameObject;
		facebookButton = GameObject.Find("FacebookButton").gameObject;
		
		// Each sprite is loaded from Resources and instantiated, giving this menu its own copy of
		// each pressed and released image.
		playDown = Instantiate(Resources.Load<Sprite>("Interfaces/playDown")) as Sprite;
		playUp = Instantiate(Resources.Load<Sprite>("Interfaces/playUp")) as Sprite;
		optionsDown = Instantiate(Resources.Load<Sprite>("Interfaces/optionsDown")) as Sprite;
		optionsUp = Instantiate(Resources.Load<Sprite>("Interfaces/optionsUp")) as Sprite;
		facebookDown = Instantiate(Resources.Load<Sprite>("Interfaces/facebookDown")) as Sprite;
		facebookUp = Instantiate(Resources.Load<Sprite>("interfaces/facebookUp")) as Sprite;
		
		yesUp = Instantiate(Resources.Load<Sprite>("Interfaces/yesUp")) as Sprite;
		yesDown = Instantiate(Resources.Load<Sprite>("Interfaces/yesDown")) as Sprite;
		noUp = Instantiate(Resources.Load<Sprite>("Interfaces/noUp")) as Sprite;
		noDown = Instantiate(Resources.Load<Sprite>("Interfaces/noDown")) as Sprite;
		musicUp = Instantiate(Resources.Load<Sprite>("Interfaces/musicOn")) as Sprite;
		musicDown = Instantiate(Resources.Load<Sprite>("Interfaces/musicOff")) as Sprite;
		soundUp = Instantiate(Resources.Load<Sprite>("Interfaces/soundOn")) as Sprite;
		soundDown = Instantiate(Resources.Load<Sprite>("Interfaces/soundOff")) as Sprite;
    
		// Loads the saved toggles before the first Update, since the options screen reads musicOn
		// and soundOn to pick its sprites.
		CheckSoundSettings();

	}

	void AddButtonSound(){
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localPosition = new Vector3(0,0,0);
        buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}
	
	/// <summary>
	/// Missing keys default to 1, meaning on, and are written back at once so later reads find
	/// them.
	/// </summary>
	void CheckSoundSettings(){
		if(PlayerPrefs.HasKey("Music")){
			musicOn = PlayerPrefs.GetInt("Music");	
		} else {
			musicOn = 1;
			PlayerPrefs.SetInt("Music", musicOn);
		}
		
		if(PlayerPrefs.HasKey("Sound")){
			soundOn = PlayerPrefs.GetInt("Sound");	
		} else {
			soundOn = 1;
			PlayerPrefs.SetInt("Sound", soundOn);
		}
	}

	void CheckButtons(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the first collider under the pointer counts, so at most one of the hit flags below
		// is set per frame.
		if(Physics.Raycast(ray, out hit)){
			if(hit.transform.gameObject.tag == "playButton"){
				playHit = true;
				playButton.GetComponent<SpriteRenderer>().sprite = playDown;
			} else {
				playHit = false;
				playButton.GetComponent<SpriteRenderer>().sprite = playUp;
			}
			
			if(hit.transform.gameObject.tag == "optionsButton"){
				optionsHit = true;
				optionsButton.GetComponent<SpriteRenderer>().sprite = optionsDown;
			} else {
				optionsHit = false;
				optionsButton.GetComponent<SpriteRenderer>().sprite = optionsUp;		
			}
			
			if(hit.transform.gameObject.tag == "facebookButton"){
				facebookHit = true;
			} else {
				facebookHit = false;
			}
			
			// Options-screen buttons are ignored until that screen is opened, so their flags stay
			// false and musicButton and soundButton are not read before FindChild assigns them.
			if(hit.transform.gameObject.tag ==  "closeButton" && optionsScreen != null){
				closeOptionsHit = true;
			} else {
				closeOptionsHit = false;
			}
			
			if(hit.transform.gameObject.tag == "musicButton" && optionsScreen != null){
				musicHit = true;
			} else {
				musicHit = false;
			}
			
			if(hit.transform.gameObject.tag == "soundButton" && optionsScreen != null){
				soundHit = true;
			} else {
				soundHit = false;
			}
			
			if(hit.transform.gameObject.tag == "yesButton" && exitScreen != null){
				yesHit = true;
				yesButton.GetComponent<SpriteRenderer>().sprite = yesDown;
			} else {
				yesHit = false;
				if(exitScreen != null){
					yesButton.GetComponent<SpriteRenderer>().sprite = yesUp;
				}
			}
			
			if(hit.transform.gameObject.tag == "noButton" && exitScreen != null){
				noHit = true;
				noButton.GetComponent<SpriteRenderer>().sprite = noDown;
			} else {
				noHit = false;
				if(exitScreen != null){
					noButton.GetComponent<SpriteRenderer>().sprite = noUp;
				}
			}
			
			// Actions fire on the frame Fire1 is released while the pointer is over the button, so
			// pressing elsewhere and releasing here still triggers them.
			if(playHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				
				levelSelect = Instantiate(Resources.Load("Interfaces/LevelSelectPrefab")) as GameObject;
				levelSelect.transform.parent = Camera.main.transform;
				levelSelect.transform.localPosition = new Vector3(0,0,1);
				levelSelect.transform.localEulerAngles = new Vector3(0,0,0);
				levelSelect.transform.localScale = new Vector3(optionsScreenScale, optionsScreenScale, optionsScreenScale);
				// Destroying this menu object stops its Update, so no title buttons respond once
				// the level select is up.
				Destroy(this.transform.gameObject);
			}
			
			if(optionsHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				optionsScreen = Instantiate(Resources.Load("Interfaces/optionsScreen")) as GameObject;
				optionsScreen.transform.parent = Camera.main.transform;
				optionsScreen.transform.localPosition = new Vector3(0,0,1);
				optionsScreen.transform.localEulerAngles = new Vector3(0,0,0);
				optionsScreen.transform.localScale = new Vector3(optionsScreenScale, optionsScreenScale, optionsScreenScale);
				
				musicButton = optionsScreen.transform.FindChild("MusicButton").gameObject;
				
				soundButton = optionsScreen.transform.FindChild("SoundButton").gameObject;
				
				if(musicOn == 0){
					musicButton.GetComponent<SpriteRenderer>().sprite = musicDown;
				} else {
					musicButton.GetComponent<SpriteRenderer>().sprite = musicUp;
				}
				
				if(soundOn == 0){
					soundButton.GetComponent<SpriteRenderer>().sprite = soundDown;
				} else {
					soundButton.GetComponent<SpriteRenderer>().sprite = soundUp;
				}
			}
			
			if(facebookHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
			}
			
			if(closeOptionsHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				// Once destroyed, optionsScreen compares equal to null in Unity, so the option
				// button flags stay false until the screen is reopened.
				Destroy(optionsScreen);
			}
			
			if(musicHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				// Toggles between 0 and 1; any other stored value is treated as on and becomes 0.
				if(musicOn == 0){
					musicOn = 1;
					musicButton.GetComponent<SpriteRenderer>().sprite = musicUp;
					PlayerPrefs.SetInt("Music", musicOn);
				} else {
					musicOn = 0;
					musicButton.GetComponent<SpriteRenderer>().sprite = musicDown;
					PlayerPrefs.SetInt("Music", musicOn);
				}
			}
			
			if(soundHit && Input.GetButtonUp("Fire1")){
				// The click sound plays only when sound is switched on, not when it is switched
				// off.
				if(soundOn == 0){
					soundOn = 1;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundUp;
					PlayerPrefs.SetInt("Sound", soundOn);
					AddButtonSound();
				} else {
					soundOn = 0;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundDown;
					PlayerPrefs.SetInt("Sound", soundOn);
				}
			}
			
			
		} else {
			// When the ray hits nothing, every flag is cleared and the play and options buttons go
			// back to their released sprites.
			playHit = false;
			playButton.GetComponent<SpriteRenderer>().sprite = playUp;
			
			optionsHit = false;
			optionsButton.GetComponent<SpriteRenderer>().sprite = optionsUp;		
			
			facebookHit = false;
			
			closeOptionsHit = false;
			
			musicHit = false;
			
			soundHit = false;
			
			yesHit = false;
			
			noHit = false;

		}
	}
	
	// Update is called once per frame
	void Update () {
		CheckButtons();
	}
}
