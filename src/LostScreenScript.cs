using UnityEngine;

/// <summary>
/// Defeat screen with menu and restart buttons, driven by a raycast from the pointer.
/// </summary>
public class LostScreenScript : MonoBehaviour {

	GameObject player;
	
	bool menuHit;
	bool restartHit;
	
	int currentLevel;
	
	public GameObject restartButton;
	Sprite restartUp;
	Sprite restartDown;
	public GameObject menuButton;
	Sprite menuButtonUp;
	Sprite menuButtonDown;
	
	GameObject buttonSound;
	
	GameObject loadingScreen;
	GameObject adManager;
	void Start () {
		player = GameObject.Find ("Player").gameObject;

		// The level number is read once here; restart rebuilds the scene name from it, e.g. level
		// 3 gives "Level3".
		currentLevel = player.GetComponent<PlayerControlScript>().currentLevel;

		restartUp = Instantiate(Resources.Load<Sprite>("Interfaces/restartUp")) as Sprite;

		restartDown = Instantiate(Resources.Load<Sprite>("Interfaces/restartDown")) as Sprite;

		menuButtonUp = Instantiate(Resources.Load<Sprite>("Interfaces/menuUp")) as Sprite;
		
		menuButtonDown = Instantiate(Resources.Load<Sprite>("Interfaces/menuDown")) as Sprite;
	}

	/// <summary>
	/// Each click creates a new sound object under the camera with zero scale so that it is not
	/// visible.
	/// </summary>
	void AddButtonSound()
	{
		//Añado sonido de click a boton en caso de ser pulsado
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localScale = new Vector3(0f,0f,0f);
		buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}
	
	void Update () {
		
		//Raycast para saber si se pulsa menu o reiniciar
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)){
			
			//Check if the object that has been hit is the menu button
			if (hit.transform.gameObject.tag == "menuButton"){
				menuHit = true;
				menuButton.GetComponent<SpriteRenderer>().sprite = menuButtonDown;
			}else
			{
				menuHit = false;
				menuButton.GetComponent<SpriteRenderer>().sprite = menuButtonUp;
			}
			
			//Check if the object that has been hit is the restart button
			if (hit.transform.gameObject.tag == "restartButton"){
				restartHit = true;
				restartButton.GetComponent<SpriteRenderer>().sprite = restartDown;
			}else
			{
				restartHit = false;
				restartButton.GetComponent<SpriteRenderer>().sprite = restartUp;
			}
			
			//Si se pulsa el boton de menu y fullscreen interactivado
			if (menuHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				//Cargamos nuevo juego
				GameObject.Find("General").gameObject.GetComponent<CustomTween>().sceneToLoad = "TitleScreen";
				loadingScreen = Instantiate(Resources.Load("Interfaces/LoadingScreen")) as GameObject;
				loadingScreen.transform.parent = Camera.main.transform;
			}
			
			//Si se pulsa el boton de restart y fullscreen interactivado
			if (restartHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				string levelToLoad = "Level" + currentLevel.ToString();
				//Cargamos nuevo juego
				GameObject.Find("General").gameObject.GetComponent<CustomTween>().sceneToLoad = levelToLoad;
				loadingScreen = Instantiate(Resources.Load("Interfaces/LoadingScreen")) as GameObject;
				loadingScreen.transform.parent = Camera.main.transform;
			}
		}else
		{
			menuHit = false;
			restartHit = false;
			menuButton.GetComponent<SpriteRenderer>().sprite = menuButtonUp;
			restartButton.GetComponent<SpriteRenderer>().sprite = restartUp;
		}
	}
}
