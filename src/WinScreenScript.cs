/*
 * Watches for Fire1 being released over an object tagged menuButton, then plays a click, tells the
 * CustomTween on the object named General to load the TitleScreen scene, and shows a
 * loading-screen prefab under the main camera.
 */
using UnityEngine;

public class WinScreenScript : MonoBehaviour {

	GameObject player;
	
	bool menuHit = false;

	GameObject buttonSound;
	
	GameObject loadingScreen;
	
	GameObject adManager;
	
	// Use this for initialization
	void Start () {
	}
	
	void AddButtonSound(){
		buttonSound = Instantiate(Resources.Load("Sounds/buttonClick")) as GameObject;
		buttonSound.transform.parent = Camera.main.transform;
		buttonSound.transform.localScale = new Vector3(0,0,0);
		buttonSound.GetComponent<ButtonsSound>().PlaySound();
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// A miss clears menuHit, so releasing Fire1 away from any collider does nothing.
		if(Physics.Raycast(ray, out hit, Mathf.Infinity)){
			if(hit.transform.gameObject.tag == "menuButton"){
				menuHit = true;
			} else {
				menuHit = false;
			}
			
			if(menuHit && Input.GetButtonUp("Fire1")){
				AddButtonSound();
				GameObject.Find("General").gameObject.GetComponent<CustomTween>().sceneToLoad = "TitleScreen";
				
				loadingScreen = Instantiate(Resources.Load("Interfaces/LoadingScreen")) as GameObject;
				loadingScreen.transform.parent = Camera.main.transform;
			}
			
		} else {
			menuHit = false;

		}
	}
}
