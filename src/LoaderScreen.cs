/*
 * At startup, sets the persistent CustomTween to load TitleScreen and spawns the preloading screen
 * with a 10 second stay. When that screen's tween completes, the title scene loads, about ten
 * seconds later.
 */
using UnityEngine;

public class LoaderScreen : MonoBehaviour {
	private GameObject general;
	private GameObject loadingScreen;
	private GameObject adManager;
	private string preloaderID ="YOUR_ADMOB_AD_UNIT_ID";

	void Start () {
		general = GameObject.Find("General");
		general.GetComponent<CustomTween>().sceneToLoad = "TitleScreen";

		loadingScreen = Instantiate(Resources.Load("Interfaces/PreloadingScreen")) as GameObject;
		loadingScreen.GetComponent<LoadingAnimation>().timeToStay = 10f;
		loadingScreen.transform.position = new Vector3(0, 0, 1);
		loadingScreen.transform.eulerAngles= new Vector3(0, 0, 0);


	}

	// Update is called once per frame
	void Update () {
	
	}
}
