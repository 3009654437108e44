/*
 * Drives the level select menu from saved per-level arrays: levels marks unlocked levels with 1,
 * waves and medals hold progress, and levelsFinished is loaded alongside them. Start reads or
 * creates that data and paints the buttons, wave bars, medal counts and restart buttons. Update
 * raycasts the mouse each frame to highlight a playable level, reset a cleared level's progress,
 * or hand a level's scene name to the persistent CustomTween and open the loading screen. Escape
 * swaps this menu for the title screen.
 */
using UnityEngine;

public class LevelSelectScreen : MonoBehaviour {
	private int selectedLevel;
	private bool selectionValid;
	public GameObject[] levelsButtons;
	private Color newButtonColor;
	/// <summary>
	/// Entries are indexed by level number minus one, matching levelsButtons, bars, nrOfWaves,
	/// medalsText, redSprites and restartButtons.
	/// </summary>
	private int[] levels, levelsFinished, waves, medals;
	public GameObject[] bars;

	public int[] nrOfWaves;
	public GameObject[] medalsText;

	private GameObject titleScreen;

	public GameObject[] redSprites;
	private Color redSpriteColor, redSpriteInitColor;

	private GameObject buttonSound;

	public GameObject[] restartButtons;
	private Sprite restartDown, restartUp;

	private GameObject loadingScreen, adManager;

	public GameObject arrow;
	private bool arrowActive;

	void Start () {
		// Locked buttons get button 1's tint at half alpha. Button 0 is then set to that tint at
		// full alpha, so the first level always looks open.
		newButtonColor = levelsButtons[1].GetComponent<SpriteRenderer>().color;
		newButtonColor.a = 0.5f;

		GetSavedData();

		for(int i = 0; i < levels.Length; i++) {
			if (levels[i] == 0) {
				levelsButtons[i].GetComponent<SpriteRenderer>().color = newButtonColor;
			}
		}
		newButtonColor.a = 1f;
		levelsButtons[0].GetComponent<SpriteRenderer>().color = newButtonColor;


		// Each bar reads completed over total waves, for example "3 / 5". Since bars drives the
		// loop, waves, nrOfWaves, medals and medalsText need at least as many entries.
		for(int i = 0; i < bars.Length; i++) {
			bars[i].GetComponent<TextMesh>().text = waves[i].ToString() + " / " + nrOfWaves[i].ToString();
			medalsText[i].GetComponent<TextMesh>().text = medals[i].ToString();
		}

		redSpriteInitColor = redSprites[0].GetComponent<SpriteRenderer>().color;
		redSpriteColor = redSpriteInitColor;
		redSpriteColor.a = 1f;

		restartUp = Instantiate(Resources.Load<Sprite>("Interfaces/restartup")) as Sprite;
		restartDown = Instantiate(Resources.Load<Sprite>("Interfaces/restartDown")) as Sprite;

		for (int i = 0; i < restartButtons.Length; i++) {
			restartButtons[i].SetActive(false);
		}

		// A restart button appears only for a level whose saved waves equal its total, that is, a
		// fully cleared level.
		for (int i = 0; i < waves.Length; i++) {
			if (waves[i] == nrOfWaves[i]) {
				restartButtons[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// The click sound is parented to the camera and scaled to zero, so it plays without being
	/// visible.
	/// </summary>
	void AddButtonSound() {
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localScale = new Vector3(0,0,0);
		buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}

	private void GetSavedData() {
		// An empty stored array is treated as missing, and defaults of three zeros are written
		// back with level 1 unlocked. A stored array replaces the freshly allocated one, so its
		// length comes from storage.
		if (PlayerPrefsX.GetIntArray("Levels").Length != 0) {
			levels = new int[3];
			levels = PlayerPrefsX.GetIntArray("Levels");
		} else {
			levels = new int[3];
			for (int i = 0; i < levels.Length; i ++ ) {
				levels[i] = 0;
			}
			levels[0] = 1;
			PlayerPrefsX.SetIntArray("Levels", levels);

		}

		for(int i = 0; i < levels.Length; i ++ ) {
			Debug.Log(levels[i]);
		}

		if (PlayerPrefsX.GetIntArray("LevelsFinished").Length != 0) {
			levelsFinished = new int[3];
			levelsFinished = PlayerPrefsX.GetIntArray("LevelsFinished");
		} else {
			levelsFinished = new int[3];
			for (int i = 0; i < levelsFinished.Length; i ++ ) {
				levelsFinished[i] = 0;
			}
			PlayerPrefsX.SetIntArray("LevelsFinished", levelsFinished);
		}

		if (PlayerPrefsX.GetIntArray("Waves").Length != 0) {
			waves = new int[3];
			waves = PlayerPrefsX.GetIntArray("Waves");
		} else {
			waves = new int[3];
			for (int i = 0; i < waves.Length; i ++ ) {
				waves[i] = 0;
			}
			PlayerPrefsX.SetIntArray("Waves", waves);
		}

		if (PlayerPrefsX.GetIntArray("Medals").Length != 0) {
			medals = new int[3];
			medals = PlayerPrefsX.GetIntArray("Medals");
		} else {
			medals = new int[3];
			for (int i = 0; i < medals.Length; i ++ ) {
				medals[i] = 0;
			}
			PlayerPrefsX.SetIntArray("Medals", medals);
		}

		// The tutorial arrow shows on a first visit, when the key is created as 0, and whenever
		// the key is still 0. Selecting a level sets it to 1.
		if (PlayerPrefs.HasKey("LevelSelectTutorial")) {
			if (PlayerPrefs.GetInt("LevelSelectTutorial") == 0) {
				arrow.SetActive(true);
				arrowActive = true;
			} else {
				arrowActive = false;
			}
		} else {
			PlayerPrefs.SetInt("LevelSelectTutorial", 0);
			arrow.SetActive(true);
			arrowActive = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray  =  Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {

			// Hovering a level's tag sets selectedLevel and highlights its red sprite only when
			// the level is unlocked and not fully cleared. Highlights are reset only when the ray
			// hits nothing, and any other tag sets selectedLevel to 0.
			switch (hit.collider.gameObject.tag)
			{
			case "selectLevel1":
				selectedLevel = 1;
				if (levels[0] == 1 && waves[0] != nrOfWaves[0]) {
					redSprites[0].GetComponent<SpriteRenderer>().color = redSpriteColor;
					redSprites[1].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
					redSprites[2].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
				}
				break;
			case "selectLevel2":
				selectedLevel = 2;
				if (levels[1] == 1 && waves[1] != nrOfWaves[1] ) {
					redSprites[1].GetComponent<SpriteRenderer>().color = redSpriteColor;
					redSprites[0].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
					redSprites[2].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
				}
				break;
			case "selectLevel3":
				selectedLevel = 3;
				if(levels[2] == 1 && waves[2] != nrOfWaves[2]) {
					redSprites[2].GetComponent<SpriteRenderer>().color = redSpriteColor;
					redSprites[0].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
					redSprites[1].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
				}
				break;
			default:
				selectedLevel = 0;
				break;
			}

			// Releasing Fire1 on a restart tag zeroes that level's waves and medals, refreshes its
			// texts and saves both arrays. This hides its restart button and makes the level
			// selectable again.
			switch (hit.collider.gameObject.tag)
			{
			case "restartLevel1":
				if (Input.GetButtonUp("Fire1")) {
					restartButtons[0].SetActive(false);
					waves[0] = 0;
					bars[0].GetComponent<TextMesh>().text = waves[0].ToString() + " / " + nrOfWaves[0].ToString();
					medals[0] = 0;
					medalsText[0].GetComponent<TextMesh>().text = medals[0].ToString();
					PlayerPrefsX.SetIntArray("Waves", waves);
					PlayerPrefsX.SetIntArray("Medals", medals);
				}
				break;
			case "restartLevel2":
				if(Input.GetButtonUp("Fire1")) {
					restartButtons[1].SetActive(false);
					waves[1] = 0;
					medals[1] = 0;
					bars[1].GetComponent<TextMesh>().text = waves[1].ToString() + " / " + nrOfWaves[1].ToString();
					medalsText[1].GetComponent<TextMesh>().text = medals[1].ToString();
					PlayerPrefsX.SetIntArray("Waves", waves);
					PlayerPrefsX.SetIntArray("Medals", medals);
				}
				break;
			case "restartLevel3":
				if(Input.GetButtonUp("Fire1")) {
					restartButtons[2].SetActive(false);
					waves[2] = 0;
					medals[2] = 0;
					bars[2].GetComponent<TextMesh>().text = waves[2].ToString() + " / " + nrOfWaves[2].ToString();
					medalsText[2].GetComponent<TextMesh>().text = medals[2].ToString();
					PlayerPrefsX.SetIntArray("Waves", waves);
					PlayerPrefsX.SetIntArray("Medals", medals);
				}
				break;
				
			}


			// Example: tag selectLevel2 gives selectedLevel 2 and index 1. A Fire1 release there,
			// while levels[1] is 1 and waves[1] differs from nrOfWaves[1], stores "Level2" as
			// sceneToLoad and spawns the loading screen, whose tween later triggers the load.
			if (selectedLevel > 0 && waves[selectedLevel - 1] != nrOfWaves[selectedLevel - 1] && levels[selectedLevel - 1] == 1 ) {
				if (Input.GetButtonUp("Fire1")) {
					AddButtonSound();
					if (arrowActive) {
						PlayerPrefs.SetInt("LevelSelectTutorial", 1);
						arrow.SetActive(false);
					}
					string tempLevelStr = "Level" + selectedLevel.ToString();
					Debug.Log ("LoadScene " + tempLevelStr);
					GameObject.Find("General").gameObject.GetComponent<CustomTween>().sceneToLoad = tempLevelStr;
					loadingScreen = Instantiate(Resources.Load("Interfaces/LoadingScreen")) as GameObject;
					loadingScreen.transform.parent = Camera.main.transform;
				}
			}
		} else {
			selectedLevel = 0;
			redSprites[0].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
			redSprites[1].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
			redSprites[2].GetComponent<SpriteRenderer>().color = redSpriteInitColor;
		}
		
		// Escape builds the title screen under the camera with an identity local transform, then
		// destroys this menu's object.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			titleScreen = Instantiate(Resources.Load("Interfaces/TitlePrefab")) as GameObject;
			titleScreen.transform.parent = Camera.main.transform;
			titleScreen.transform.localPosition = new Vector3(0, 0, 0);
			titleScreen.transform.localEulerAngles = new Vector3(0,0,0);
			titleScreen.transform.localScale = new Vector3(1,1,1);
			Destroy(transform.gameObject);
		}
	}
}
