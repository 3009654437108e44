using UnityEngine;

/// <summary>
/// Pause overlay with menu, options and close buttons, driven by a mouse raycast.
/// </summary>
public class PauseScreenScript : MonoBehaviour {
	
	GameObject player;
	
	bool menuHit;
	bool optionsHit;
	bool closeHit;
	
	public GameObject interfaceContainer;
	
	public GameObject soundSettings;
	
	public GameObject optionsButton;
	Sprite optionsUp;
	Sprite optionsDown;
	public GameObject menuButton;
	Sprite menuUp;
	Sprite menuDown;
	public GameObject closeButton;
	Sprite closeUp;
	Sprite closeDown;
	
	GameObject buttonSound;
	
	GameObject loadingScreen;
	GameObject adManager;
	
	void Start () {
		player = GameObject.Find ("Player").gameObject;
		
		// Overrides any interfaceContainer set in the inspector with the child named "Container".
		interfaceContainer = transform.FindChild("Container").gameObject;

		optionsUp = Instantiate(Resources.Load<Sprite>("Interfaces/optionsUp")) as Sprite;

		optionsDown = Instantiate(Resources.Load<Sprite>("Interfaces/optionsDown")) as Sprite;

		menuUp = Instantiate(Resources.Load<Sprite>("Interfaces/menuUp")) as Sprite;
		
		menuDown = Instantiate(Resources.Load<Sprite>("Interfaces/menuDown")) as Sprite;

		closeUp = Instantiate(Resources.Load<Sprite>("Interfaces/closeUp")) as Sprite;
		
		closeDown = Instantiate(Resources.Load<Sprite>("Interfaces/closeDown")) as Sprite;
	}
	
	void AddButtonSound()
	{
		//Añado sonido de click a boton en caso de ser pulsado
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localScale = new Vector3(0f,0f,0f);
		buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}
	
	void Update () {
		
		//Raycast para saber si se pulsa menu, opciones o cerrar
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)){
			
			//Check if the object that has been hit is the menu button
			if (hit.transform.gameObject.tag == "menuButton"){
				menuHit = true;
				menuButton.GetComponent<SpriteRenderer>().sprite = menuDown;
			}else
			{
				menuHit = false;
				menuButton.GetComponent<SpriteRenderer>().sprite = menuUp;
			}
			
			//Check if the object that has been hit is the options button
			if (hit.transform.gameObject.tag == "optionsButton"){
				optionsHit = true;
				optionsButton.GetComponent<SpriteRenderer>().sprite = optionsDown;
			}else
			{
				optionsHit = false;
				optionsButton.GetComponent<SpriteRenderer>().sprite = optionsUp;
			}
			
			//Check if the object that has been hit is the close button
			if (hit.transform.gameObject.tag == "closeButton"){
				closeHit = true;
				closeButton.GetComponent<SpriteRenderer>().sprite = closeDown;
			}else
			{
				closeHit = false;
				closeButton.GetComponent<SpriteRenderer>().sprite = closeUp;
			}
			
			//Si se pulsa el boton de menu y fullscreen interactivado
			if (menuHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				//Cargamos nuevo juego
				GameObject.Find("General").gameObject.GetComponent<CustomTween>().sceneToLoad = "TitleScreen";
				loadingScreen = Instantiate(Resources.Load("Interfaces/LoadingScreen")) as GameObject;
				loadingScreen.transform.parent = Camera.main.transform;
			}
			
			//Si se pulsa el boton de opciones y fullscreen interactivado
			if (optionsHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				
				//Hace aparecer la GUI de opciones
				if(soundSettings == null)
				{
					soundSettings = Instantiate(Resources.Load("Interfaces/OptionsInGameScreen")) as GameObject;
					soundSettings.transform.parent = transform;
					soundSettings.transform.localPosition = new Vector3(0, 0, 0);
					soundSettings.transform.localEulerAngles = new Vector3(0, 0, 0);
					
					interfaceContainer.SetActive(false);
				}
			}
			
			//Si se pulsa el botón de cerrar ventana y fullscreen interactivado
			if (closeHit && Input.GetButtonUp("Fire1")){
				
				AddButtonSound();
				
				//Hacemos fullscreen la camara
				if(Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom) {
					// Sets the field of view back to the zoomed value before play resumes when the
					// camera is in zoom mode.
					Camera.main.fieldOfView = 30;
				}
				
				// Time scale is set back to 1 to resume the game before the overlay destroys
				// itself.
				Time.timeScale = 1;
				player.GetComponent<PlayerControlScript>().gamePaused = false;
				
				player.GetComponent<PlayerControlScript>().HideInterface(true);
				
				
				Destroy(transform.gameObject);
				
			}
			
		}else
		{
			menuHit = false;
			optionsHit = false;
			closeHit = false;
			optionsButton.GetComponent<SpriteRenderer>().sprite = optionsUp;
			menuButton.GetComponent<SpriteRenderer>().sprite = menuUp;
			closeButton.GetComponent<SpriteRenderer>().sprite = closeUp;
		}
	}
}
