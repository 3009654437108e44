/*
 * Settings panel inside the pause screen that toggles music and sound flags stored in PlayerPrefs
 * under "Music" and "Sound". Start reads the flags and shows matching on or off sprites. Each
 * frame, Update raycasts from the pointer and acts on a Fire1 release over a tagged button. The
 * close button or Escape re-enables the parent's PauseScreenScript interfaceContainer and destroys
 * this panel.
 */
using UnityEngine;

public class SoundSettingsScreen : MonoBehaviour {
	/// <summary>
	/// Must carry a PauseScreenScript, whose interfaceContainer is shown again on close.
	/// </summary>
	private GameObject thisParent;

	private bool musicHit;
	private bool soundHit;
	private bool closeHit;

	private GameObject closeButton;
	private Sprite closeOptionsDown;
    private Sprite closeOptionsUp;
	private GameObject musicButton;
	private Sprite musicDown;
    private Sprite musicUp;
	private GameObject soundButton;
	private Sprite soundDown;
	private Sprite soundUp;

	/// <summary>
	/// 1 means on, 0 off, mirrored in PlayerPrefs.
	/// </summary>
	private int musicOn;
	private int soundOn;

	private GameObject buttonSound;

	
	void Start () {
		thisParent = transform.parent.gameObject;

		closeButton = transform.FindChild("CloseButton").gameObject;
		musicButton = transform.FindChild("MusicButton").gameObject;
		soundButton = transform.FindChild("SoundButton").gameObject;

		musicUp = Instantiate(Resources.Load<Sprite>("Interfaces/musicOn")) as Sprite;
		musicDown = Instantiate(Resources.Load<Sprite>("Interfaces/musicOff")) as Sprite;
		soundUp = Instantiate(Resources.Load<Sprite>("Interfaces/soundOn")) as Sprite;
		soundDown = Instantiate(Resources.Load<Sprite>("Interfaces/soundOff")) as Sprite;

		// Must run before the sprite choice; any stored value other than 1 shows the off sprite.
		CheckSoundSettings();

		if(musicOn == 1){
			musicButton.GetComponent<SpriteRenderer>().sprite = musicUp;
		}else{
			musicButton.GetComponent<SpriteRenderer>().sprite = musicDown;
		}

		if(soundOn == 1){
			soundButton.GetComponent<SpriteRenderer>().sprite = soundUp;
		}else{
			soundButton.GetComponent<SpriteRenderer>().sprite = soundDown;
		}

	}

	private void AddButtonSound(){
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localScale = new Vector3(0,0,0);
		buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}

	/// <summary>
	/// Missing keys default to 1 and are saved, so both are on the first time the panel opens.
	/// </summary>
	private void CheckSoundSettings(){
		
		if(PlayerPrefs.HasKey("Music")){
			musicOn = PlayerPrefs.GetInt("Music");
		}else{
			musicOn = 1;
			PlayerPrefs.SetInt("Music", musicOn);
		}
		
		if(PlayerPrefs.HasKey("Sound")){
			soundOn = PlayerPrefs.GetInt("Sound");
		}else{
			soundOn = 1;
			PlayerPrefs.SetInt("Sound", soundOn);
		}
	}

	void Update () {
		// Escape closes like the close button but plays no click.
		if(Input.GetKeyDown(KeyCode.Escape)){
			thisParent.GetComponent<PauseScreenScript>().interfaceContainer.SetActive(true);
			Destroy(transform.gameObject);
		}
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
		// Hit flags are recomputed every frame from whatever is under the pointer; a miss clears
		// all three.
		if(Physics.Raycast(ray, out hit)){
			if(hit.transform.gameObject.tag == "closeSoundSettingsButton"){
				closeHit = true;
			}else{
				closeHit = false;
			}

			if(hit.transform.gameObject.tag == "musicButton"){
				musicHit = true;
			}else{
				musicHit = false;
			}

			if(hit.transform.gameObject.tag == "soundButton"){
				soundHit = true;
			}else{
				soundHit = false;
			}
			
			if(closeHit && Input.GetButtonUp("Fire1")){
				Debug.Log("CloseHit");
				AddButtonSound();
				thisParent.GetComponent<PauseScreenScript>().interfaceContainer.SetActive(true);
				Destroy(transform.gameObject);
			}
			if(musicHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				if(musicOn == 0){
					musicOn = 1;
					musicButton.GetComponent<SpriteRenderer>().sprite = musicUp;
					PlayerPrefs.SetInt("Music", musicOn);
				}else{
					musicOn = 0;
					musicButton.GetComponent<SpriteRenderer>().sprite = musicDown;
					PlayerPrefs.SetInt("Music", musicOn);
				}
			}

			if(soundHit && Input.GetButtonUp("Fire1")){
				// The click sound plays only when sound is switched on, after the new value is
				// saved.
				if(soundOn == 0){
					soundOn = 1;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundUp;
					PlayerPrefs.SetInt("Sound", soundOn);
					AddButtonSound();
				}else{
					soundOn = 0;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundDown;
					PlayerPrefs.SetInt("Sound", soundOn);
				}
			}

		}else{
			musicHit = false;
			soundHit = false;
			closeHit = false;
		}

	}
}
